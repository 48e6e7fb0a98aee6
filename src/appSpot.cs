/*
 * Downloads a promotional icon from a per-app server, draws it at one of nine anchored screen
 * positions with optional pulsing, and on a tap posts a redirect request and opens the URL it ends
 * on. Awake picks the URL pair from the GameObject's name. Start activates the spot only when the
 * global-variables object exists and the name is not an iOS one, then starts createIcon.
 * createIcon posts the app query, loads the image and computes the icon rectangle. OnGUI draws and
 * pulses it and restarts createIcon once waitTimeNextReload has passed. The shared loading flag
 * blocks reloads while getRedirect runs and shows a spinning overlay meanwhile.
 */
using UnityEngine;
using System.Collections;

public class appSpot : MonoBehaviour {
	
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
	
	/// <summary>
	/// These URLs contain a marker that createIcon replaces with the global app name.
	/// </summary>
	private string myIconUrlAndroid = "http://§§§.android.miviren.example/android/ad/appspot/appspot.pl";
	private string myRedirectURLAndroid = "http://§§§.android.miviren.example/android/ad/appspot/redirect.pl";
	
	private string myIconUrlIosPremium = "http://§§§.iphone.miviren.example/games/ad/appspot/appspot.pl";
	private string myRedirectURLIosPremium = "http://§§§.iphone.miviren.example/games/ad/appspot/redirect.pl";
	private string myIconUrlIosFree = "http://§§§.iphone.miviren.example/games/ad/appspot/appspot.pl";
	private string myRedirectURLIosFree = "http://§§§.iphone.miviren.example/games/ad/appspot/redirect.pl";
	
	WWWForm form;
	WWWForm formRedirect;
	string myIconUrl;
	string myRedirectURL;
	
	Texture2D tempImage;
	
	string myPictureName;
	
	bool appSpotActive;
	bool appSpotShow;
	bool loading;
	
	public Texture2D loadImage;
	public Texture2D backgroundTexture;
	
	//save time for reload lag
	public float waitTimeNextReload = 300.0f;
	
	//set Depth to Front
	public int setToFront = -1000000;
	
	//other variables
	float rotAngle;
	float savedTime;
	
	//save timer for reload
	float timerForReload;
	
	// private bool for premium version
	bool premiumApp;
	
	//variables for pulsing icon
	public bool IconPulseON = true;
	/// <summary>
	/// IconPulseSize is the grow limit before scaling by myProportion; growPerFrame is added or
	/// removed once every PulseChangeTime seconds, not every frame.
	/// </summary>
	public float IconPulseSize = 10f;
	public float PulseChangeTime = 0.05f;
	public int growPerFrame = 5;
	float iconGrow;
	float myPulseTime;
	/// <summary>
	/// While pulsing, this rectangle is kept in coordinates 20 times larger, because OnGUI draws it
	/// under a 0.05 scale matrix.
	/// </summary>
	Rect rectIcon;
	float rectIconSize;
	float rectIconX;
	float rectIconY;
	
	//save pulse state
	bool minusState;

	public GUIStyle myGuiStyle;
	
	public GameObject GlobalVariables;
	

	
	void Awake () {
		sWidth = Screen.width;
		sHeigth = Screen.height;
		
		placingx = sWidth/2;
		placingy = sHeigth/2;
		
		form = new WWWForm();
		formRedirect = new WWWForm();
		
		tempImage = new Texture2D(128, 128, TextureFormat.ARGB32, false);
		
		if ( GameObject.Find("_KC Global Variable - do not destroy")) {
			appSpotActive = true;
		}
		
		// Android is tested first, so a name containing both markers gets the Android URLs.
		if (gameObject.name.Contains("Android")) {
			myIconUrl = myIconUrlAndroid;
			myRedirectURL = myRedirectURLAndroid;
		} else if (gameObject.name.Contains("IOS Premium")) {
			myIconUrl = myIconUrlIosPremium;
			myRedirectURL = myRedirectURLIosPremium;
		} else if (gameObject.name.Contains("IOS Free")) {
			myIconUrl = myIconUrlIosFree;
			myRedirectURL = myRedirectURLIosFree;
		}
	}
	
	// Use this for initialization
	void Start () {
		if ( GameObject.Find("_KC Global Variable - do not destroy")) {
			appSpotActive = true;
		
			// iOS-named objects are switched off here even though Awake gave them URLs, so only
			// Android-named objects fetch icons.
			if (gameObject.name.Contains("IOS Premium") || gameObject.name.Contains("IOS Free")) {
				appSpotActive = false;
			}

			premiumApp = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp;
		}
		
		if (appSpotActive == true) {
			
			//get timer
			timerForReload = Time.realtimeSinceStartup;
			
			// timerForReload is set just before the first fetch, so OnGUI's reload starts
			// waitTimeNextReload seconds later (300 by default).
			StartCoroutine(createIcon());
		}
	}
	
	IEnumerator createIcon() {
		//get and add Query from Website
		
		string myAppName = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name;
		
		// Replacing the marker changes the stored fields, so on later reloads the marker is gone
		// and Replace does nothing.
		myRedirectURL = myRedirectURL.Replace("§§§", myAppName);
		myIconUrl = myIconUrl.Replace("§§§", myAppName);
		
		string postQuery = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query;
		// The query is parsed as key=value pairs. For example, "a=1&b=2" gives the fields a=1 and
		// b=2. An empty query yields one empty piece, which the check below skips.
		string[] postArray = postQuery.Split("&"[0]);
		form = new WWWForm();
		foreach(string parameter in postArray) {
			string[] parameterSplit = parameter.Split("="[0]);
			
			if(parameterSplit[0] != string.Empty) {
				form.AddField (parameterSplit[0], parameterSplit[1]);
			}
		}
		
		if (gameObject.name.Contains("IOS Premium")){
			form.AddField("spottype", "p");	
		}
		
		HTTP.Request myURL = new HTTP.Request(myIconUrl, form);
		myURL.Send();
		
		float myWaitTime = 0;
		
		// Polls once per frame until the request is done or about 7 seconds of accumulated frame
		// time have passed. Frame time is used rather than a clock.
		while (((myURL.isDone == false) && (myWaitTime < 7))||((myURL.state != HTTP.RequestState.Waiting) && (myWaitTime > 2) && (myURL.isDone == false) && (myWaitTime < 7))) {
			yield return new WaitForEndOfFrame();
			myWaitTime += Time.deltaTime;
		}
		
		
		// A response counts only if it has no exception, contains neither "html" nor "Not Found",
		// and is over 50 characters. Otherwise nothing changes, and an icon shown before stays
		// shown.
		if ((myURL.exception == null) && (myURL.isDone == true) && (!myURL.response.Text.Contains("html")) && (!myURL.response.Text.Contains("Not Found")) && (myURL.response.Text != null) && (myURL.response.Text.Length > 50)) {
			
			myPictureName = myURL.uri.OriginalString;
			// Takes the last path segment of the request URI. For ".../ad/appspot/appspot.pl" the
			// start is just after the final slash, and the length of the remainder gives
			// "appspot.pl".
			int cutIndex = myPictureName.Length - (myPictureName.LastIndexOf("/")+ 1);
			myPictureName = myPictureName.Substring(myPictureName.LastIndexOf("/") + 1, cutIndex);
			
			// The previous texture is released before a new one replaces it, so repeated reloads
			// do not pile up textures. LoadImage resizes the texture to the downloaded image, so
			// the ratios below use its real size.
			Destroy(tempImage);
			tempImage = new Texture2D(128, 128, TextureFormat.ARGB32, false);
			tempImage.LoadImage(myURL.response.Bytes);
			tempImage.wrapMode = TextureWrapMode.Clamp;
			tempImage.Apply();
			
			float myProportionheight = (float)Screen.height / (float)tempImage.height;
			float myProportionwidth = (float)Screen.width / (float)tempImage.width;
			
			// The smaller fit ratio is used, so the image would fit both ways. On a 1280x720
			// screen with a 128x128 image the ratios are 5.625 and 10, so myProportion is 5.625.
			if (myProportionheight < myProportionwidth) {
				myProportion = myProportionheight;
			} else {
				myProportion = myProportionwidth;
			}
			
			// Anflanschen an LeftTop
			if (LeftTop == true) {
				// Each anchor block below overwrites adX and adY, so if several flags are set the
				// last one checked wins. With none set, the earlier values stay, which are zero on
				// the first load.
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
				// Right-anchored example: width 1280, iconSize 10, margins summing to 2, and
				// myProportion 5.625 give 1280 - 12 * 5.625 = 1212.5.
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
			
			
			if (IconPulseON == true) {
				// Multiplying by 20 cancels the 0.05 matrix used in OnGUI, so the on-screen place
				// is unchanged. A growPerFrame of 5 then moves the edges by only 0.25 screen
				// pixels.
				rectIcon = new Rect(adX*10*2, adY*10*2, iconSize*myProportion*10*2, iconSize*myProportion*10*2);
			} else {
				rectIcon = new Rect(adX, adY, iconSize*myProportion, iconSize*myProportion);
			}
			
			
			// The base position and size are saved so OnGUI can rebuild the rectangle around them
			// each frame as iconGrow changes.
			rectIconSize = rectIcon.width;
			rectIconX = rectIcon.x;
			rectIconY = rectIcon.y;
			
			appSpotShow = true;
		}
	}
	
	
	void OnGUI () {
		if ((appSpotShow == true) && (premiumApp == false)) {
			GUI.depth = setToFront;
			//if pulsizen
			Matrix4x4 oldMatrix = GUI.matrix;
			
			if (IconPulseON == true) {
				
				// The rectangle is inset by half of iconGrow on every side, keeping its centre
				// fixed. A positive iconGrow shrinks the icon and a negative one enlarges it.
				rectIcon = new Rect(rectIconX+(iconGrow/2), rectIconY+(iconGrow/2), rectIconSize-iconGrow, rectIconSize-iconGrow);
				
				
				if (myPulseTime < Time.realtimeSinceStartup) {
					// The direction flips once the limit is reached or passed. With IconPulseSize
					// 10 and myProportion 5.625 the limit is 56.25, so with a step of 5 iconGrow
					// swings between 60 and -60, which is about 3 screen pixels.
					if (iconGrow >= IconPulseSize*myProportion) {
						minusState = true;
					}
					
					if (iconGrow <= -(IconPulseSize*myProportion)) {
						minusState = false;
					}
					
					if (minusState == false) {
						iconGrow = iconGrow + growPerFrame;
					} else {
						iconGrow = iconGrow - growPerFrame;	
					}
					
					myPulseTime = Time.realtimeSinceStartup + PulseChangeTime;
				}
				
				
				// The scale matrix applies only to the button drawn next and is restored right
				// after it.
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(0.05f, 0.05f, 1));
			}
			
			myGuiStyle.normal.background = tempImage;
			
			// A tap starts the redirect for the downloaded picture name. Setting loading stops
			// reloads and shows the overlay until getRedirect finishes.
			if (GUI.Button(rectIcon, string.Empty, myGuiStyle)) {
				loading = true;
				StartCoroutine(getRedirect(myRedirectURL, myPictureName));
			}
			
			if (IconPulseON == true) {
				GUI.matrix = oldMatrix;	
			}
			
			
			
			//re-load after time
			if ((loading == false) && ((timerForReload + waitTimeNextReload) < Time.realtimeSinceStartup)) {
				timerForReload = Time.realtimeSinceStartup;
				
				StartCoroutine(createIcon());
			}
		}
		
		// The overlay is drawn whether or not the icon is shown or the app is premium.
		if (loading == true) {
			// The loading image is drawn at one fifth of the size that would fit the screen,
			// centred.
			float tempProportionHeight = (float)Screen.height / (float)loadImage.height;
			float tempProportionWidth = (float)Screen.width / (float)loadImage.width;
			float howmuchPixel = 0;
			
			//check what is ratio
			if (tempProportionHeight < tempProportionWidth) {
				howmuchPixel = tempProportionHeight;
			} else {
				howmuchPixel = tempProportionWidth;
			}
			
			
			GUI.color = new Color(1, 1, 1, 1);
			// Save the current matrix
			Matrix4x4 oldMatrix2 = GUI.matrix;
			
			// Rotates 30 degrees every 0.1 seconds, which is 12 steps per turn, wrapping to 0 at
			// 360.
			if (savedTime < Time.realtimeSinceStartup) {
				rotAngle = rotAngle + 30;
				if (rotAngle >= 360) {
					rotAngle = 0;
				}
				
				savedTime = Time.realtimeSinceStartup + 0.1f;
			}
			
			GUI.depth = setToFront;
			Vector2 pivot = new Vector2(Screen.width/2,(Screen.height)/2);
			
			GUI.DrawTexture(new Rect(Screen.width/2f-(loadImage.width/2f*howmuchPixel/5), Screen.height/2f-(loadImage.height/2f*howmuchPixel/5), loadImage.width*howmuchPixel/5, loadImage.height*howmuchPixel/5), backgroundTexture, ScaleMode.ScaleToFit, true, 0.0F); // x, y macht center, width, height, Bild Name
			// RotateAroundPivot changes GUI.matrix, so only the image drawn after it spins and the
			// background before it does not. The saved matrix is put back afterwards.
			GUIUtility.RotateAroundPivot(rotAngle, pivot);
			GUI.DrawTexture(new Rect(Screen.width/2f-(loadImage.width/2f*howmuchPixel/5), Screen.height/2f-(loadImage.height/2f*howmuchPixel/5), loadImage.width*howmuchPixel/5, loadImage.height*howmuchPixel/5), loadImage, ScaleMode.ScaleToFit, true, 0.0F); // x, y macht center, width, height, Bild Name
			
			// Restore the matrix
			GUI.matrix = oldMatrix2;
		}
	}
	
	IEnumerator getRedirect(string url, string query) {
		// The picture name is appended as the query string and is also sent below as redirect_id.
		url += "?" + query;
		
		// A new form with the icon request's fields and redirect_id, so the icon form keeps its own.
		formRedirect = new WWWForm();
		foreach(string parameter in GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query.Split("&"[0])) {
			string[] parameterSplit = parameter.Split("="[0]);
			if(parameterSplit[0] != string.Empty) {
				formRedirect.AddField (parameterSplit[0], parameterSplit[1]);
			}
		}
		formRedirect.AddField("redirect_id", query);
		
		HTTP.Request myURL = new HTTP.Request(url, formRedirect);
		
		myURL.Send();
		
		float myWaitTime = 0;
		
		while ((((myURL.isDone == false) && (myWaitTime < 5))||((myURL.state != HTTP.RequestState.Waiting) && (myWaitTime > 2) && (myURL.isDone == false) && (myWaitTime < 5))) && (myURL.uri.ToString().Contains(".miviren.") && (!myURL.uri.ToString().Contains("market://")) && (!myURL.uri.ToString().Contains("itunes.apple.com")))) {
			yield return new WaitForEndOfFrame();
			myWaitTime += Time.deltaTime;
		}
		
		// Cleared before the open, so the overlay stops and reloads may resume even if no URL
		// opens.
		loading = false;
		
		if ((!myURL.uri.ToString().Contains(".miviren.")) || (myURL.uri.ToString().Contains("market://"))  || (myURL.uri.ToString().Contains("itunes.apple.com"))) {
			
			string openString = myURL.uri.ToString().Replace("/?", "?");
			//open url
			Application.OpenURL(openString);
		}
	}
}
