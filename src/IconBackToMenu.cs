/*
 * Draws one textured button that scales with the screen width against a 1920-pixel reference and
 * sits right of the screen centre; pressing it loads the scene at HomeLevelNumber.
 */
using UnityEngine;

public class IconBackToMenu : MonoBehaviour {

	public GUISkin guiSkin;
	public Texture2D backtomenuTexture;
	
	public int HomeLevelNumber = 16;
	
	public int yFactor_iOS = 190;
	public int yFactor_Android = 210;
	
	public int xFactor_iOS = 380;
	public int xFactor_Android = 380;
	
	int yFactor = 210;
	int xFactor = 380;
	
	float guiRatioy, guiRatiox;
	
	float guiRatio, sWidth, halfwidth;
	Vector3 GUIsF;
	
	// Use this for initialization
	void Start () {
		sWidth = Screen.width;
		halfwidth = (Screen.width/2)-10;
		
		guiRatio = sWidth / 1920f;
		
		GUIsF = new Vector3(guiRatio, guiRatio, 1);
	}
	
	void OnGUI () {
		
		
		// Recomputed every frame so a resolution change takes effect. At 1280 pixels wide the
		// ratio is about 0.667, so the 1014x122 button draws at about 676x81 and its x offset of
		// 380 becomes about 253.
		sWidth = Screen.width;
		halfwidth = (Screen.width/2)-10;
		
		guiRatio = sWidth / 1920f;
		GUIsF = new Vector3(guiRatio, guiRatio, 1);
		
		// Both offsets come from the Android fields on every platform.
		yFactor = yFactor_Android;
		xFactor = xFactor_Android;
		
		
		// GUIsF follows the width as halfwidth does, so the button keeps its place and scale.
		if (GUI.Button(new Rect(halfwidth+(xFactor*GUIsF.x),(yFactor)*GUIsF.y,1014*GUIsF.x,122*GUIsF.y), backtomenuTexture, guiSkin.button)) {
			Application.LoadLevel(HomeLevelNumber);
		}
		
	}
}
