/*
 * Draws a clickable icon anchored at one of nine screen positions and opens a fixed web page when
 * it is pressed; the icon is hidden in premium apps. Awake captures the screen size once. Start
 * derives the scale from the icon texture, reads the premium flag from the global-variables object
 * if one exists, and computes the position once. OnGUI then draws every frame with those stored
 * values, so a later resolution change does not move or rescale the icon.
 */
using UnityEngine;

public class facebookLink : MonoBehaviour {
	
	public Texture2D facebookIcon;
	
	float guiRatio;
	float placingx, placingy;
	
	float sWidth;
	float sHeigth;
	
	public bool LeftTop;
	public bool MiddleTop;
	public bool RightTop;
	
	public bool LeftMiddle;
	public bool Middle;
	public bool RightMiddle;
	
	public bool LeftBottom;
	public bool MiddleBottom;
	public bool RightBottom;
	
	public int marginOverall;
	public int marginLeft;
	public int marginRight;
	public int marginTop;
	public int marginBottom;
	
	public float iconSize;
	float myProportion;
	float adX, adY;
	
	// private bool for premium version
	bool premiumApp;

	//style
	public GUIStyle myGuiStyle;
	
	// Use this for initialization
	
	void Awake () {
		//Set Global Screen Variables!
		sWidth = Screen.width;
		sHeigth = Screen.height;
		
		placingx = sWidth/2;
		placingy = sHeigth/2;
	}
	
	void Start () {
		float myProportionheight = (float)Screen.height / (float)facebookIcon.height;
		float myProportionwidth = (float)Screen.width / (float)facebookIcon.width;
		
		// The smaller of the two fit ratios is used. A 64x64 icon on a 1280x720 screen gives 11.25
		// and 20, so margins and iconSize are multiplied by 11.25.
		if (myProportionheight < myProportionwidth) {
			myProportion = myProportionheight;
		} else {
			myProportion = myProportionwidth;	
		}
		
		
		//if there is a global variable
		if ( GameObject.Find("_KC Global Variable - do not destroy")) {
			premiumApp = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp;
		}
		
		
		createIcon();
	}
	
	/// <summary>
	/// As in the other anchored icons, every set flag overwrites adX and adY, so the last one
	/// checked wins. With none set, the icon sits at 0,0.
	/// </summary>
	void createIcon () {
		if (LeftTop == true) {
			adX = (marginOverall+marginLeft)*myProportion;
			adY = (marginOverall+marginTop)*myProportion;
		}
		
		// Anflanschen an MiddleTop
		if (MiddleTop == true) {
			adX = placingx-((iconSize/2)*myProportion);
			adY = (marginOverall+marginTop)*myProportion;
		}
		
		// Anflanschen an RightTop
		if (RightTop == true) {
			adX = sWidth - ((iconSize+marginOverall+marginRight)*myProportion);
			adY = (marginOverall+marginTop)*myProportion;
		}
		
		// Anflanschen an LeftMiddle
		if (LeftMiddle == true) {
			adX = (marginOverall+marginLeft)*myProportion;
			adY = placingy-((iconSize/2)*myProportion);
		}
		
		// Anflanschen an Middle
		if (Middle == true) {
			adX = placingx-((iconSize/2)*myProportion);
			adY = placingy-((iconSize/2)*myProportion);
		}
		
		// Anflanschen an RightMiddle
		if (RightMiddle == true) {
			adX = sWidth - ((iconSize+marginOverall+marginRight)*myProportion);
			adY = placingy-((iconSize/2)*myProportion);
		}
		
		// Anflanschen an LeftBottom
		if (LeftBottom == true) {
			adX = (marginOverall+marginLeft)*myProportion;
			adY = sHeigth - ((iconSize+marginOverall+marginBottom)*myProportion);
		}
		
		// Anflanschen an MiddleBottom
		if (MiddleBottom == true) {
			adX = placingx-((iconSize/2)*myProportion);
			adY = sHeigth - ((iconSize+marginOverall+marginBottom)*myProportion);
		}
		
		// Anflanschen an RightBottom
		if (RightBottom == true) {
			adX = sWidth - ((iconSize+marginOverall+marginRight)*myProportion);
			adY = sHeigth - ((iconSize+marginOverall+marginBottom)*myProportion);
		}
	}
	
	void OnGUI() {
		if (premiumApp == false) {
			// Depth 0 is behind anything drawn at a lower depth, such as the ad spot's -1000000,
			// so that spot is drawn on top where they overlap.
			GUI.depth = 0;
			myGuiStyle.normal.background = facebookIcon;
			
			if (GUI.Button(new Rect(adX, adY, iconSize*myProportion, iconSize*myProportion), string.Empty, myGuiStyle)) {
				Application.OpenURL ("http://www.facebook.com/qualatra");
			}
		}
	}
	
	void OpenFacebookPage () {
		
		//Start time for following timer- facebook is only possible native not as web-URL
		float myTime = Time.timeSinceLevelLoad;
		
		Application.OpenURL ("facebook://www.facebook.com/qualatra");
		
		if ((Time.timeSinceLevelLoad - myTime) <= 1.0f) {
			Application.OpenURL ("http://www.facebook.com/qualatra");
		}
		
	}
}
