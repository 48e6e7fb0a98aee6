using UnityEngine;

/// <summary>
/// Spins a symbol at screen centre while a level loads. One instance survives scene loads.
/// </summary>
public class loadingActivityIndicator : MonoBehaviour {

	private bool ObjectActive;
	public Texture2D loadImage;
	public Texture2D backgroundTexture;

	//calculate the ratio for a resolution independend gui texture function
	private float guiRatio;
	//we check the residual screen height for ipad, iphone and android resolutions
	private float sWidth;
	private float sHeigth;
	//select the placing, so you can have more than one placing which means you can display your icon in cornors like here
	//right-bottom correnor, means from up to down, from left to right
	//if you have more than one of this booleans it could be possible that your icon appears somehow strange, so select only one!
	public bool    LeftTop;
	public bool    MiddleTop;
	public bool    RightTop;
	public bool    LeftMiddle;
	public bool    Middle;
	public bool    RightMiddle;
	public bool    LeftBottom;
	public bool    MiddleBottom;
	public bool    RightBottom;
	//how much distance should be in pixel between the corner & and your icons?
	public int marginOverall;
	public int marginLeft;
	public int marginRight;
	public int marginTop;
	public int marginBottom;

	//here we rotate the loading symbol to the right
	private float     myProportion;
	private float     imageSizeY;
	private float     imageSizeX;
	private float rotAngle;
	private float savedTime;
	//you can use this method to fade out your loading symbol if the loadMenu is loaded
	//please remember to turn it back to "false" then, because otherwise the symbol would vanish everytime
	public bool timeOut;
	//if you still see the loading symbol somehow in your game, try here to rase or lower the number
	//so you are next time on the opposite z-layer, you will never see it anymore if you found the right number
	//remember here in negative
	public int setToFront = -3000000;
	private int timeCount = 4;

	void  Awake ()
	{
		if (FindObjectsOfType (GetType ()).Length >= 2) {//if there are more then only one object in your scene, destroy this doublicated because we need only one
			Destroy (gameObject);
		}
		// Kept across loads so it can still draw while the next level is loading.
		DontDestroyOnLoad (this);
	}
	
	void  OnGUI ()
	{
		if (ObjectActive) {
			// Fits the image to the screen and draws it at a fifth of that. A 64 pixel image on
			// 720x1280 scales by 11.25 and is drawn 144 pixels wide.
			float tempProportionHeight = (float)Screen.height / (float)loadImage.height;
			float tempProportionWidth = (float)Screen.width / (float)loadImage.width;

			if (tempProportionHeight < tempProportionWidth) {
				myProportion = tempProportionHeight;
			} else {
				myProportion = tempProportionWidth;
			}

			Matrix4x4 tempMatrix = GUI.matrix;
			//adjust speed of the rotation of the loading symbol
			if (savedTime < Time.realtimeSinceStartup) {
				rotAngle += 30.0f;
				if (rotAngle >= 360.0f)
					rotAngle = 0.0f;
				savedTime = Time.realtimeSinceStartup + 0.1f;
			}
			// More negative than the banner's -1000000, so this is drawn in front of it.
			GUI.depth = setToFront;
			//rotate the symbol
			Vector2 pivot = new Vector2(Screen.width/2, Screen.height/2);
			GUI.DrawTexture(new Rect (Screen.width / 2 - loadImage.width / 2 * myProportion / 5, Screen.height / 2 - loadImage.height / 2 * myProportion / 5, loadImage.width * myProportion / 5, loadImage.height * myProportion / 5), backgroundTexture);
			GUIUtility.RotateAroundPivot(rotAngle, pivot);
			GUI.DrawTexture(new Rect (Screen.width / 2 - loadImage.width / 2 * myProportion / 5, Screen.height / 2 - loadImage.height / 2 * myProportion / 5, loadImage.width * myProportion / 5, loadImage.height * myProportion / 5), loadImage);
			GUI.matrix = tempMatrix;
		}
	}

	//here we check if somehow the loading symbol is shown in the wrong context, with isLoadingLevel we check if the level is
	//really loaded
	void Update () {
		// Visible exactly while Application.isLoadingLevel is true.
		if (Application.isLoadingLevel) {
			ObjectActive = true;
		}
		
		if (!Application.isLoadingLevel) {
			ObjectActive = false;
		}
		
		// timeOut hides the symbol for three Update calls, then clears itself and resets the
		// counter to 4.
		if (timeOut) {
			timeCount = timeCount - 1;
			if (timeCount > 0) {
				ObjectActive = false;
			} else {
				timeCount = 4;
				timeOut = false;
			}
		}
	}
}
