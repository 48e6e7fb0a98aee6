/*
 * Shows a full-screen pre-ad image for the current orientation, with invisible buttons laid over
 * it. One region opens a store link; the other loads nextLevel, or quits when FromEnrty is 1,
 * which marks arrival from the entry page's quit menu. Start clears HomeButtonPressedInGame.
 */
using UnityEngine;
using System.Collections;

public class ShowPreAd : MonoBehaviour {
	
	public bool printDebug = false;
	
	public Texture2D preAdImagePortrait;
	public Texture2D preAdImageLandscape;
	float calculatePosition;
	
	public bool landscape = false;
	private float myProportion;
	public int nextLevel = 1;
	
	private Rect rectIcon;
	private float rectIconSize;
	private float rectIconX;
	private float rectIconY;
	
	public GUIStyle myGuiStyle;
	
	private float myProportionheight;
	private float myProportionwidth;
	
	private bool dieApp = false;
	
	void Start () {
		dieApp = false;
		PlayerPrefs.SetInt("HomeButtonPressedInGame", 0);
	}
	
	void OnGUI () {
		GUI.depth = 0;
		
		if(Screen.width > Screen.height){//landscape
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), preAdImageLandscape, ScaleMode.ScaleToFit, false);
			
			GUI.color = new Color(1f, 1f, 1f, 0f);	
			// Buttons are drawn fully transparent over the image; in landscape the top half opens
			// the store and the bottom half loads nextLevel, or quits as in portrait.
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height / 2), "1 Button")){
				if(printDebug){Debug.Log("Go to Store");}
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.talking.a3headeddragon");
				
			}
			
			if(GUI.Button(new Rect(0, Screen.height/2, Screen.width, Screen.height / 2), "1 Button")){
				if(printDebug){Debug.Log("Load Entry Page");}
				if(PlayerPrefs.GetInt("FromEnrty") == 1){
					PlayerPrefs.SetInt("FromEnrty", 99);
					StartCoroutine (QuitWait());
				}else{
					Application.LoadLevelAsync(nextLevel);
				}
			}
		}
		else{//portrait
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), preAdImagePortrait, ScaleMode.ScaleToFit, false);
			
			// The image is scaled to fit, so myProportion is the smaller screen-to-image ratio and
			// calculatePosition is the top edge of the fitted image. For a 480x800 screen and a
			// 480x800 image, the ratio is 1, the top is 0, and the store area spans y 0 to 415.
			myProportionheight = (float)Screen.height / (float)preAdImagePortrait.height;
			myProportionwidth = (float)Screen.width / (float)preAdImagePortrait.width;
			
			if(myProportionheight < myProportionwidth){
				myProportion = myProportionheight;
			}
			else{
				myProportion = myProportionwidth;
			}
			
			calculatePosition = (Screen.height / 2) - ((preAdImagePortrait.height / 2) * myProportion);
			GUI.color = new Color(1f, 1f, 1f, 0f);
			if(GUI.Button(new Rect(0, 0, Screen.width, calculatePosition+(415*myProportion)), "1 Button")){
				if(printDebug){Debug.Log("Go to Store");}
				Application.OpenURL("market://search?q=examplepublisher");
			}
			
			// This button covers the whole screen, including the store area drawn just before it.
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "2 Button")){
				if(printDebug){Debug.Log("Load Entry Page");}
				if(PlayerPrefs.GetInt("FromEnrty") == 1){
					//close Game Using Code
					PlayerPrefs.SetInt("FromEnrty", 99);
					StartCoroutine (QuitWait());
				}else{
					Application.LoadLevelAsync(nextLevel);
				}
			}
		}
	}
	
	IEnumerator QuitWait ()
	{
		if(printDebug){Debug.Log("IEnumerator QuitWait()");}
		// dieApp lets only the first call quit, one frame after it starts.
		if (!dieApp) {
			dieApp = true;
			for (int i=0; i<1; i++) {
				yield return null;
			}
			Application.Quit();
		}
	}
	
	void OnApplicationQuit(){
		if(printDebug){Debug.Log("void OnApplicationQuit()");}
		// Sets FromEnrty to 99 so it no longer reads as 1, and saves it before the process is killed.
		PlayerPrefs.SetInt("FromEnrty", 99);
		PlayerPrefs.Save();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
	
}
