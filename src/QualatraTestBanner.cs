/*
 * Start computes the banner rectangle once, from the screen size at start-up, and OnGUI draws it
 * every frame over a black strip. A tap on either the banner or the strip opens the same store
 * page. The instance removes itself when one of the ad scenes is loaded.
 */
using UnityEngine;

/// <summary>
/// Draws a house-ad banner as wide as the screen's shorter side, in either orientation, on a
/// full-width strip; only one instance survives scene loads.
/// </summary>
public class QualatraTestBanner : MonoBehaviour {
	
	public bool printDebug = false;
	
	private WWWForm form;
	
	public Texture2D houseAdBanner;
	public float houseAdBannerSizeWidth = 320.0f;
	public float houseAdBannerSizeHeight = 50.0f;
	public bool LeftTop;
	public bool MiddleTop;
	public bool RightTop;
	public bool LeftMiddle;
	public bool Middle;
	public bool RightMiddle;
	public bool LeftBottom;
	public bool MiddleBottom;
	public bool RightBottom;
	
	public int marginOverall = 0;
	public int marginLeft = 0;
	public int marginRight = 0;
	public int marginTop = 0;
	public int marginBottom = 0;
	
	private float myProportion;
	private float adX;
	private float adY;
	private float adBackgroundX;
	private float adBackgroundY;
	private float placingx;
	private float placingy;
	private float sWidth;
	private float sHeigth;
	
	private Rect rectIcon;
	private float rectIconSize;
	private float rectIconX;
	private float rectIconY;
	
	public GUIStyle myGuiStyle;
	private bool createdHouseAdBanner = false;
	
	
	void Awake()
	{
		Object[] objs = FindObjectsOfType(GetType());
		if (objs.Length >= 2)
		{
			Destroy(gameObject);
		}
	}
	
	
	void Start(){
		
		DontDestroyOnLoad(transform.gameObject);
		
		form = new WWWForm();
		
		sWidth = Screen.width;
		sHeigth = Screen.height;
		placingx = sWidth / 2f;
		placingy = sHeigth / 2f;
		CreateHouseAdBanner();
	}
	
	void CreateHouseAdBanner(){
		// myProportion is the smaller screen-to-texture ratio, with the texture's sides swapped in
		// landscape. For a 480x800 portrait screen and a 320x50 texture, 800/50=16 and
		// 480/320=1.5, so 1.5; with the default sizes the banner becomes 480x75. An 800x480
		// landscape screen gives the same 1.5.
		float myproportionheight = (float)Screen.height / (float)houseAdBanner.height;
		float myproportionwidth = (float)Screen.width / (float)houseAdBanner.width;
		
		if(Screen.height < Screen.width){
			myproportionheight = (float)Screen.height / (float)houseAdBanner.width;
			myproportionwidth = (float)Screen.width / (float)houseAdBanner.height;
		}
		
		if(myproportionheight < myproportionwidth){
			myProportion = myproportionheight;
		}
		else{
			myProportion = myproportionwidth;
		}
		
		// The nine placement flags are checked in order, and each true flag overwrites adX and
		// adY, so the last set flag wins; with none set, the banner stays at 0,0. Margins are in
		// texture units and scaled by myProportion. For MiddleBottom at 480x800 and 1.5: adX = 240
		// - 160*1.5 = 0 and adY = 800 - 50*1.5 = 725.
		if(LeftTop){
			adX = (marginOverall+marginLeft)*myProportion;
			adY = (marginOverall+marginTop)*myProportion;
			adBackgroundY = adY;
		}
		if(MiddleTop){
			adX = placingx - (houseAdBannerSizeWidth/2.0f)*myProportion;
			adY = (marginOverall+marginTop)*myProportion;
			adBackgroundY = adY;
		}
		if(RightTop){
			adX = sWidth-(houseAdBannerSizeWidth+marginOverall+marginRight)*myProportion;
			adY = (marginOverall+marginTop)*myProportion;
			adBackgroundY = adY;
		}
		
		if(LeftMiddle){
			adX = (marginOverall+marginLeft)*myProportion;
			adY = placingy - (houseAdBannerSizeHeight/2f)*myProportion;
			adBackgroundY = adY;
		}
		if(Middle){
			adX = placingx - ((houseAdBannerSizeWidth/2f)*myProportion);
			adY = placingy - ((houseAdBannerSizeHeight/2)*myProportion);
			adBackgroundY = adY;
		}
		if(RightMiddle){
			adX = sWidth-((houseAdBannerSizeWidth+marginOverall+marginRight)*myProportion);
			adY = placingy - ((houseAdBannerSizeHeight/2)*myProportion);
			adBackgroundY = adY;
		}
		
		if(LeftBottom){
			adX = (marginOverall+marginLeft)*myProportion;
			adY = sHeigth - ((houseAdBannerSizeHeight+marginOverall+marginBottom)*myProportion);
			adBackgroundY = adY;
		}
		if(MiddleBottom){
			adX = placingx - ((houseAdBannerSizeWidth/2)*myProportion);
			adY = sHeigth - ((houseAdBannerSizeHeight+marginOverall+marginBottom)*myProportion);
			adBackgroundY = adY;
		}
		if(RightBottom){
			adX = sWidth-((houseAdBannerSizeWidth+marginOverall+marginRight)*myProportion);
			adY = sHeigth - ((houseAdBannerSizeHeight+marginOverall+marginBottom)*myProportion);
			adBackgroundY = adY;
		}
		
		rectIcon = new Rect(adX, adY, houseAdBannerSizeWidth*myProportion, houseAdBannerSizeHeight*myProportion);
		
		rectIconSize = rectIcon.width;
		rectIconX = rectIcon.x;
		rectIconY = rectIcon.y;
		
		createdHouseAdBanner = true;
	}
	
	void Update(){
		// The banner destroys itself on the ad scenes, so it does not remain over them.
		if(Application.loadedLevelName == "PrePostAd" || Application.loadedLevelName == "PreAd" || Application.loadedLevelName == "PreAdPostAd"){
			Destroy(transform.gameObject);
		}
	}
	
	void OnGUI(){
		// The large negative depth draws this GUI in front of GUI with higher depth values.
		GUI.depth = -1100000;
		Matrix4x4 matrixBackup = GUI.matrix;
		
		// Putting the texture in the style's normal background makes the second button draw as the
		// banner.
		myGuiStyle.normal.background = houseAdBanner;	
		
		// A black tint turns the first button into a strip across the whole screen width, spanning
		// 2 pixels above and below the banner; adBackgroundX keeps its default of 0.
		GUI.color = new Color(0f, 0f, 0f, 1f);	
		if(GUI.Button(new Rect(adBackgroundX, adBackgroundY-2, Screen.width, rectIcon.height+4), "")){
			Application.OpenURL("market://details?id=com.example.gingerbreadrun");
		}
		
		GUI.color = new Color(1f, 1f, 1f, 1f);		
		if(GUI.Button(rectIcon, "", myGuiStyle)){
			Application.OpenURL("market://details?id=com.example.gingerbreadrun");
		}
		
		GUI.matrix = matrixBackup;
	}
	
}
