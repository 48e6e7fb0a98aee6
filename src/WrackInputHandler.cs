/*
 * Prepares the face picture for the office games. Start reads the "GameType" preference: "Nix"
 * shows the picture input controls, and any other value shows the office and starts its ambient
 * sound. A picture from the Android album or camera arrives through imageLoaded, while a sample or
 * editor texture is set directly, and each is placed on ImagePlane with its depth scaled by the
 * inverse aspect ratio. DoRender then hides the placing aids, renders the capture camera into a
 * texture that becomes the shared face material, and switches to the office.
 */
using UnityEngine;
using System.Collections;

public class WrackInputHandler : MonoBehaviour
{
	public GameObject InputHolder;
	public string InputType;
	public GameObject ChooseMenu;
	public GameObject ImagePlane;
	public GameObject[] HideObjects;



	/// <summary>
	/// Pixel size of the captured face texture; DoRenderTexture casts both values to int for the
	/// render target and the Texture2D.
	/// </summary>
	public float CaptureresWidth = 1024;
	public float CaptureresHeight = 1024;


	public Camera CaptrueRenderCamera;

	public GameObject FaceSharedMaterial;

	public GameObject PlacingMask;
	public GameObject OfficeScene;
	public GameObject InputManager;
	
	//Everything Loading Sample Pictures/ Catch States
	public Texture2D DevelopmentTexture;
	public Texture2D Sample1Texture;
	public Texture2D Sample2Texture;

	public GameObject StandartFaceMelter;
	public GameObject FacePlaceMask;

	//Loading a Pcture from Cammera and database and add them to the mainplatte.
	public Vector2 LoadedTextureSize;
	/// <summary>
	/// Width divided by height of the placed picture; ImagePlane's local z scale is its inverse.
	/// </summary>
	public float ScaleFactor;

	//Video ADS
	public bool LoadSelectionScene=false;

	/// <summary>
	/// Copy of the scale last written to ImagePlane's transform.
	/// </summary>
	public	Vector3 CurrentScalingFactor;

	public TBPinchToScale ScalingHandler;

	public  AudioSource OfficeAmbientSound;
	

	/// <summary>
	/// Stops the office sound first and sets "Nix", so the reloaded scene's Start opens the picture
	/// input.
	/// </summary>
	public void SelectionScene()
	{
		OfficeAmbientSound.audio.Stop();
		PlayerPrefs.SetString("GameType","Nix");
		Application.LoadLevelAsync("WrakMaster");
		LoadSelectionScene=false;
	}

	/// <summary>
	/// Both branches reload the scene, but only when LoadSelectionScene is true is "Nix" stored
	/// first; otherwise the stored game type is kept. The flag is cleared either way.
	/// </summary>
	public void QualatraVideoAdFinished(bool videoPlayStatus)
	{
		if(LoadSelectionScene==true)
		{
			PlayerPrefs.SetString("GameType","Nix");
			Application.LoadLevelAsync("WrakMaster");
			LoadSelectionScene=false;
		}
		else
		{
			Application.LoadLevelAsync("WrakMaster");
			LoadSelectionScene=false;
		}
	}




	/// <summary>
	/// Requires cam.targetTexture to be set; the previously active render texture is put back
	/// before returning, so later ReadPixels calls read from it again.
	/// </summary>
	Texture2D RTImage(Camera cam) {
		// The Render Texture in RenderTexture.active is the one
		// that will be read by ReadPixels.

		var currentRT = RenderTexture.active;
		RenderTexture.active = cam.targetTexture;
		
		// Render the camera's view.
		cam.Render();
		
		// Make a new texture and read the active Render Texture into it.
		Texture2D image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
		image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
		RenderTexture.active = currentRT;
		return image;
	}

	
	void Start ()
	{
		EtceteraAndroid.initTTS();
		LoadSelectionScene=false;
		InputType=PlayerPrefs.GetString("GameType");
		// HideObjects needs at least two elements here and in the picture methods, which address
		// indices 0 and 1.
		if(PlayerPrefs.GetString("GameType")=="Nix")
		{
			OfficeAmbientSound.audio.Stop();
			ImagePlane.SetActive(false);
			PlacingMask.SetActive(false);
			InputHolder.SetActive(true);
			HideObjects[1].SetActive(false);
			OfficeScene.SetActive(false);
			StandartFaceMelter.SetActive(false);
			FacePlaceMask.SetActive(false);
			PlacingMask.SetActive(false);
		}
		else
		{
			// Any other value, including "Home" from MainScene or a game name, starts in the
			// office.
			OfficeAmbientSound.audio.Play();
			InputManager.SetActive(false);
			OfficeScene.SetActive(true);
			ImagePlane.SetActive(false);
		}

	}





	/// <summary>
	/// LoadLevelAsync completes on a later frame, so "Home" is stored before the new scene's Start
	/// reads it and takes the office branch.
	/// </summary>
	public void MainScene()
	{
		LoadSelectionScene=false;
		InputManager.SetActive(false);
		OfficeScene.SetActive(true);
		ImagePlane.SetActive(false);
		Application.LoadLevelAsync("WrakMaster");
		PlayerPrefs.SetString("GameType","Home");
	}



	/// <summary>
	/// Clears the plane's shared texture first. On Android the album prompt returns through
	/// imageLoaded, which sets the texture and the aspect scale; in the editor DevelopmentTexture
	/// is shown directly and the scale is left as it was.
	/// </summary>
	private void getfromGallery()
	{
		//reset the image planer
		ImagePlane.renderer.sharedMaterial.mainTexture=null;
		if(Application.platform== RuntimePlatform.Android)
		{
			EtceteraAndroid.promptForPictureFromAlbum("albumImage.jpg");
			ImagePlane.SetActive(true);
			HideObjects[0].SetActive(false);
			HideObjects[1].SetActive(true);
			PlacingMask.SetActive(true);
		}
		if(Application.platform ==RuntimePlatform.WindowsEditor||Application.platform ==RuntimePlatform.OSXEditor )
		{
			ImagePlane.renderer.sharedMaterial.mainTexture=DevelopmentTexture;
			ImagePlane.SetActive(true);
			HideObjects[0].SetActive(false);
			HideObjects[1].SetActive(true);
			PlacingMask.SetActive(true);
			
		}	
	}
	
	/// <summary>
	/// On Android only the camera prompt is shown; the plane and masks are switched on later in
	/// imageLoaded.
	/// </summary>
	private void getfromCamera()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			EtceteraAndroid.promptToTakePhoto("photo.jpg");
		}
		if(Application.platform ==RuntimePlatform.WindowsEditor||Application.platform ==RuntimePlatform.OSXEditor )
		{
			ImagePlane.renderer.sharedMaterial.mainTexture=DevelopmentTexture;
			ImagePlane.SetActive(true);
			HideObjects[0].SetActive(false);
			HideObjects[1].SetActive(true);
			PlacingMask.SetActive(true);
			// The editor's picture stands in for the photo, so its aspect sets ScaleFactor.
			LoadedTextureSize=new Vector2(DevelopmentTexture.width,DevelopmentTexture.height);
			ScaleFactor=LoadedTextureSize.x/LoadedTextureSize.y;
			ImagePlane.transform.localScale=new Vector3(1,1,1/ScaleFactor);
			CurrentScalingFactor=new Vector3(1,1,1/ScaleFactor);
			ScalingHandler.SetBaseScale();

		}
		
	}


	/// <summary>
	/// Shows the sample, fits its aspect and starts the capture at once, unlike imageLoaded, which
	/// leaves the plane up for placement.
	/// </summary>
	private void SetSample1()
	{
		ImagePlane.renderer.sharedMaterial.mainTexture=Sample1Texture;
		ImagePlane.SetActive(true);
		HideObjects[0].SetActive(false);
		HideObjects[1].SetActive(true);
		PlacingMask.SetActive(true);
		
		LoadedTextureSize=new Vector2(ImagePlane.renderer.material.mainTexture.width,ImagePlane.renderer.material.mainTexture.height);
		// For a 1024 x 768 picture ScaleFactor is 1.333 and the z scale 0.75; a 600 x 900 portrait
		// gives 0.667 and 1.5.
		ScaleFactor=LoadedTextureSize.x/LoadedTextureSize.y;
		ImagePlane.transform.localScale=new Vector3(1,1,1/ScaleFactor);
		CurrentScalingFactor=new Vector3(1,1,1/ScaleFactor);
		ScalingHandler.SetBaseScale();
		DoRender();
	}

	private void SetSample2()
	{
		ImagePlane.renderer.sharedMaterial.mainTexture=Sample2Texture;
		ImagePlane.SetActive(true);
		HideObjects[0].SetActive(false);
		HideObjects[1].SetActive(true);
		PlacingMask.SetActive(true);
		
		LoadedTextureSize=new Vector2(ImagePlane.renderer.material.mainTexture.width,ImagePlane.renderer.material.mainTexture.height);
		ScaleFactor=LoadedTextureSize.x/LoadedTextureSize.y;
		ImagePlane.transform.localScale=new Vector3(1,1,1/ScaleFactor);
		CurrentScalingFactor=new Vector3(1,1,1/ScaleFactor);
		ScalingHandler.SetBaseScale();
		DoRender();
	}

	/// <summary>
	/// Subscribed while enabled and removed in OnDisable, so album and photo results reach
	/// imageLoaded only while this component is active.
	/// </summary>
	void OnEnable()
	{
		EtceteraAndroidManager.albumChooserSucceededEvent += imageLoaded;
		EtceteraAndroidManager.photoChooserSucceededEvent += imageLoaded;
	}

	void OnDisable()
	{
		// Remove all event handlers
		EtceteraAndroidManager.albumChooserSucceededEvent -= imageLoaded;
		EtceteraAndroidManager.photoChooserSucceededEvent -= imageLoaded;
	}
	
	
	void hideProgress()
	{
		EtceteraAndroid.hideProgressDialog();
	}
	
	public IEnumerator ChangeInputMenu()
	{
		yield return new WaitForSeconds(0.5f);
	}



	/// <summary>
	/// Loads the chosen file as the plane's shared texture, shows the placing controls and fits the
	/// plane to the picture's aspect; no capture is started here.
	/// </summary>
	public void imageLoaded( string imagePath )
	{
		ImagePlane.SetActive(true);
		ImagePlane.renderer.sharedMaterial.mainTexture=EtceteraAndroid.textureFromFileAtPath(imagePath);

		HideObjects[0].SetActive(false);
		HideObjects[1].SetActive(true);
		PlacingMask.SetActive(true);

		LoadedTextureSize=new Vector2(ImagePlane.renderer.material.mainTexture.width,ImagePlane.renderer.material.mainTexture.height);
		ScaleFactor=LoadedTextureSize.x/LoadedTextureSize.y;
		ImagePlane.transform.localScale=new Vector3(1,1,1/ScaleFactor);
		CurrentScalingFactor=new Vector3(1,1,1/ScaleFactor);
		ScalingHandler.SetBaseScale();
	}

	void Update()
	{

	}





	/// <summary>
	/// Runs the capture as a coroutine with 0.5 second pauses.
	/// </summary>
	public void DoRender()
	{
		StartCoroutine(DoRenderTexture(0.5f));
	}

	/// <summary>
	/// Waits once before hiding the placing aids and again before rendering, so the capture is
	/// taken without them; with a timer of 0.5 the whole wait takes about a second.
	/// </summary>
	public IEnumerator  DoRenderTexture(float timer)
	{
		yield return new WaitForSeconds (timer);
		PlacingMask.SetActive(false);
		foreach(GameObject v in HideObjects)
		{
			v.SetActive(false);
		}
		
		yield return new WaitForSeconds (timer);
		
		//create the texture for rendering
		RenderTexture rt = new RenderTexture(( int)CaptureresWidth , (int)CaptureresHeight, 24);
		CaptrueRenderCamera.targetTexture=rt;
		// Texture and render target share the capture size, so ReadPixels fills the whole image.
		Texture2D screenShot = new Texture2D (( int)CaptureresWidth , ( int)CaptureresHeight, TextureFormat.RGB24, false);
		CaptrueRenderCamera.Render();
		
		// ReadPixels copies from the active render texture, so rt must be active before reading.
		RenderTexture.active = rt;
		screenShot.ReadPixels (new Rect(0,0, CaptureresWidth , CaptureresHeight ), 0, 0);
		
		// Apply uploads the read pixels so the material can show them.
		screenShot.Apply();
		// Set on the shared material, so every renderer using that material shows the captured
		// face.
		FaceSharedMaterial.transform.renderer.sharedMaterial.mainTexture = screenShot;
		// Detached before Destroy, so neither the camera nor later reads use the freed texture.
		RenderTexture.active = null;
		CaptrueRenderCamera.targetTexture=null;
		Destroy(rt);
		
		
		

		// Finally swaps the input view for the office and resumes its ambient sound.
		InputManager.SetActive(false);
		OfficeScene.SetActive(true);
		ImagePlane.SetActive(false);
		OfficeAmbientSound.audio.Play();
	}
}
