using UnityEngine;
using System.Collections;

/// <summary>
/// One banner for the whole app. It survives scene loads, fetches the image, scales it to the
/// screen and sends taps through the redirect request.
/// </summary>
public class QualatraBanner : MonoBehaviour {
	public bool printDebug = false;

	//this is all referenced to check the size of images for any screen resolution iphone, ipad or android
	private float guiRatio;
	private float placingx;
	private float placingy;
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
	//specify the size of the icon here
	public float iconSizeWidth;//set the width of the icon
	public float iconSizeHeight;//set the height of the icon

	private float     myProportion;
	private float adX = 0;
	private float adY = 0;
	private float adBackgroundX = 0;
	private float adBackgroundY = 0;
	private WWWForm form;
	private WWWForm formRedirect;
	private string myIconUrl;
	private string myRedirectURL;
	private string myIconUrlAndroid = "http://§§§.android.adhost.example/android/ad/houseads/houseads.pl";
	private string myRedirectURLAndroid = "http://§§§.android.adhost.example/android/ad/appspot/redirect.pl";
	private Texture2D tempImage ;
	private string myPictureName;
	private bool _bannerCreated;
	private bool loading;
	public Texture2D kcStandardImage;
	public Texture2D loadImage;
	public Texture2D backgroundTexture;
	public GameObject GlobalVariables;
	private float rotAngle;
	private float savedTime;
	public float waitTimeNextReload = 300;
	private float timerForReload;

	private bool premiumApp;
	private Rect rectIcon;
	public int setToFront = -1000000;
	public GUIStyle myGuiStyle;
	public int countBannerTry = 0;
	public int[] dontShowBannerOnLevel;
	private bool showBannerInThisLevel;

	//public variables to check if the banner is visible on your device
	public bool bannerShowed = false;
	public bool bannerActive = false;//true to show the banner

	//it shouldn't be a problem to leave this "showTestGUIButtons" true, but we provide here the posibillity to test the "hide method" for developers
	//inside your game. this methods hide the banner manually, the banner is still there, but you cant click on them, but you can show them again also
	//if you dont like this gui buttons also after testing this methods, set this boolean to false, that the buttons doesnt appears anymore
	public bool showTestGUIButtons = false;

	void Awake() {
		// Counts every instance of this type, including this one, so a second copy from a reloaded
		// scene removes itself. Destroy takes effect after this frame, so the rest of Awake still
		// runs on the copy.
		if (FindObjectsOfType (GetType ()).Length >= 2) {//if there are more then only one object in your scene, destroy this doublicated because we need only one
			Destroy (gameObject);
		}
		if (printDebug) Debug.Log ("QualatraBanner Awake");
		//for placing the icon referenced to the right proportions
		sWidth = Screen.width;
		sHeigth = Screen.height;
		// Screen size and centre are read once here and reused by every placement below.
		placingx = sWidth/2;
		placingy = sHeigth/2;
		form = new WWWForm();//here we call the whole post query of our server function
		formRedirect = new WWWForm();
		// Placeholder only; LoadImage later replaces its size and contents with the downloaded
		// picture.
		tempImage = new Texture2D(320, 50, TextureFormat.ARGB32, false);
		if (GameObject.Find("_KC Global Variable - do not destroy")) {
			// Without the global variables object, premiumApp stays false and the banner is
			// allowed.
			premiumApp = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp;
		}
		myIconUrl = myIconUrlAndroid;
		myRedirectURL = myRedirectURLAndroid;
	}

	void Start ()
	{
		if (printDebug) Debug.Log ("QualatraBanner Start");
		DontDestroyOnLoad(gameObject);
		
		if (bannerActive && !premiumApp) {

			// This local only decides the first request. The field of the same name is set every
			// frame in Update.
			bool showBannerInThisLevel = true;
			foreach(int thisLevel in dontShowBannerOnLevel) {
				if(printDebug) Debug.Log ("ttttt====" + thisLevel + " --- livello=" + Application.loadedLevel);
				if(thisLevel == Application.loadedLevel) {
					showBannerInThisLevel = false;
				}
			}
			if(printDebug) Debug.Log ("showBannerInThisLevel=" + showBannerInThisLevel);

			// Scenes named "VideoAd" and "PrePostAd" never get a banner, on top of the listed
			// level indices.
			if(Application.loadedLevelName != "VideoAd" && Application.loadedLevelName != "PrePostAd" && showBannerInThisLevel) {
				if(printDebug) Debug.Log ("QualatraBanner showbanner=true");
				timerForReload = Time.realtimeSinceStartup;
				StartCoroutine (createBanner ());
				_bannerCreated = true;
			}
		}
	}
	//this plugin can be placed in every deployment type, for empty, menu or level deployment

	void Update () {
		if (bannerActive && !premiumApp) {
			// Recomputed every frame so level changes take effect at once.
			showBannerInThisLevel = true;
			foreach(int thisLevel in dontShowBannerOnLevel) {
				if(thisLevel == Application.loadedLevel) {
					showBannerInThisLevel = false;
				}
			}
			if (Application.loadedLevelName == "VideoAd" || Application.loadedLevelName == "PrePostAd") {
				showBannerInThisLevel = false;
				if(_bannerCreated) {
					showBannerInThisLevel = false;
				}
			}
			// _bannerCreated is set before the coroutine finishes, so no second request starts on
			// the next frame. Later refreshes come from the reload timer in OnGUI.
			if (_bannerCreated == false && showBannerInThisLevel) {
				timerForReload = Time.realtimeSinceStartup;
				StartCoroutine (createBanner ());
				_bannerCreated = true;
			}
			else {
				if(_bannerCreated && showBannerInThisLevel) {
					showBannerInThisLevel = true;
				}
			}
		}

		// With no network and no banner yet, the manager is asked for the next banner every frame
		// until one is created or bannerActive is cleared.
		if (Application.internetReachability == NetworkReachability.NotReachable && !_bannerCreated && bannerActive) {
			QualatraAdsManager kcAdsScript = GameObject.Find("QualatraAdsManager").GetComponent<QualatraAdsManager>();
			kcAdsScript.nextBanner();
		}
	}

	IEnumerator createBanner() {
		string myAppName = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name;
		// The "§§§" mark in both addresses is replaced by the app name. After the first call no
		// mark is left, so later calls keep the same addresses.
		myRedirectURL = myRedirectURL.Replace ("§§§", myAppName);
		myIconUrl = myIconUrl.Replace ("§§§", myAppName);

		string postQuery = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query;
		// A query like "a=1&b=2" becomes two form fields, a=1 and b=2. Parts with an empty key, as
		// from "&&" or a trailing "&", are skipped.
		string[] postArray = postQuery.Split ("&"[0]);
		form = new WWWForm();
		foreach (string parameter in postArray) {
			string[] parameterSplit = parameter.Split ("="[0]);
			if(parameterSplit[0] != string.Empty) form.AddField(parameterSplit[0], parameterSplit[1]);
		}

		HTTP.Request myURL = new HTTP.Request(myIconUrl, form);
		     
		myURL.Send();
		float myWaitTime = 0;
		// Runs while the request is not done and less than 7 seconds of summed frame time have
		// passed; the second clause adds no further case.
		while ((myURL.isDone == false && myWaitTime < 7) || (myURL.state != HTTP.RequestState.Done && myWaitTime > 2 && myURL.isDone == false && myWaitTime < 7)) {
			yield return new WaitForEndOfFrame();
			myWaitTime += Time.deltaTime;
		}

		// The image is used only with no exception, a finished request, no "html" or "Not Found"
		// in the text and more than 50 characters. Otherwise the try counter grows.
		if(myURL.exception == null && myURL.isDone && !myURL.response.Text.Contains("html") && !myURL.response.Text.Contains("Not Found") && myURL.response.Text != null && myURL.response.Text.Length > 50) {
			myPictureName = myURL.uri.OriginalString;
			// Takes the last path segment. For "a/b/c.pl" the last slash is at 3, so cutIndex is
			// 8-4=4 and the result is "c.pl".
			int cutIndex = myPictureName.Length - (myPictureName.LastIndexOf("/")+1);
			myPictureName = myPictureName.Substring(myPictureName.LastIndexOf("/")+1, cutIndex);
			Destroy(tempImage);
			tempImage = new Texture2D(320, 50, TextureFormat.ARGB32, false);
			tempImage.LoadImage(myURL.response.Bytes);
			tempImage.wrapMode = TextureWrapMode.Clamp;
			tempImage.Apply();

			//get every proportion for the right placng here
			float myProportionheight = (float)Screen.height / (float)tempImage.height;
			float myProportionwidth = (float)Screen.width / (float)tempImage.width;
			if (Screen.height < Screen.width) {
				myProportionheight = (float)Screen.height / (float)tempImage.width;
				myProportionwidth = (float)Screen.width / (float)tempImage.height;
			}

			if (myProportionheight < myProportionwidth) {
				myProportion = myProportionheight;
			} else {
				myProportion = myProportionwidth;
			}

			//adjust the icons and place them how they fit, depending on your choices
			if (LeftTop) {
				adX = (marginOverall + marginLeft) * myProportion;
				adY = (marginOverall + marginTop) * myProportion;
				adBackgroundY = adY;
			}
			if (MiddleTop) {
				// Only the icon half width is scaled; placingx is already in screen pixels.
				adX = (placingx) - (iconSizeWidth / 2) * myProportion;
				adY = (marginOverall + marginTop) * myProportion;
				adBackgroundY = adY;
			}
			if (RightTop) {
				adX = sWidth - (iconSizeWidth + marginOverall + marginRight) * myProportion;
				adY = (marginOverall + marginTop) * myProportion;
				adBackgroundY = adY;
			}
			if (LeftMiddle) {
				adX = (marginOverall + marginLeft) * myProportion;
				adY = (placingy)  - (iconSizeHeight / 2) * myProportion;
				// The dark strip follows adY for every placement.
				adBackgroundY = adY;
			}
			if (Middle) {
				adX = (placingx) - (iconSizeWidth / 2) * myProportion;
				adY = (placingy) - (iconSizeHeight / 2) * myProportion;
				adBackgroundY = adY;
			}
			if (RightMiddle) {
				adX = sWidth - (iconSizeWidth + marginOverall + marginRight) * myProportion;
				adY = (placingy) - (iconSizeHeight / 2) * myProportion;
				adBackgroundY = adY;
			}
			if (LeftBottom) {
				adX = (marginOverall + marginLeft) * myProportion;
				adY = sHeigth - (iconSizeHeight + marginOverall + marginBottom) * myProportion;
				adBackgroundY = adY;
			}
			if (MiddleBottom) {
				adX = (placingx) - (iconSizeWidth / 2) * myProportion;
				adY = sHeigth - (iconSizeHeight + marginOverall + marginBottom) * myProportion;
				adBackgroundY = adY;
			}
			if (RightBottom) {
				adX = sWidth - (iconSizeWidth + marginOverall + marginRight) * myProportion;
				adY = sHeigth - (iconSizeHeight + marginOverall + marginBottom) * myProportion;
				adBackgroundY = adY;
			}
			// Margins and icon size are in image pixels and all scale by myProportion. A 320x50
			// icon at 2.25 is drawn 720x112.5.
			rectIcon = new Rect(adX, adY, iconSizeWidth*myProportion, iconSizeHeight*myProportion);
			if (printDebug) Debug.Log ("rectIcon=" + rectIcon);
			_bannerCreated = true;
		}
		else{
			// A failed fetch leaves any earlier banner and its rectangle in place.
			bannerShowed = false;
			countBannerTry++;
		}
	}

	void OnGUI () {
		if (showTestGUIButtons) {
			// Update sets showBannerInThisLevel back to true each frame while bannerActive holds,
			// so Hide has to clear bannerActive too.
			if(GUI.Button(new Rect(0, 150, Screen.width/4, 50), "Hide Banner")) {
				showBannerInThisLevel = false;
				bannerActive= false;
			}
			if(GUI.Button(new Rect(0, 205, Screen.width/4, 50), "Show Banner")) {
				bannerActive = true;
				showBannerInThisLevel = true;
			}
		}

		//here the image on the screen is created. we give it a link, so if somebody click it, it redirect to our given url
		if (_bannerCreated && !premiumApp && showBannerInThisLevel) {
			// Negative depth draws the banner in front of other OnGUI scripts.
			GUI.depth = setToFront;
			Matrix4x4 tempMatrix = GUI.matrix;
			myGuiStyle.normal.background = tempImage;
			GUI.color = new UnityEngine.Color(0,0,0,1);
			// Full width black strip, reaching 2 pixels above and below the icon. Tapping it acts
			// the same as tapping the icon.
			if(GUI.Button(new Rect(adBackgroundX, adBackgroundY - 2, Screen.width, rectIcon.height + 4), string.Empty)) {
				loading = true;
				bannerShowed = true;
				StartCoroutine(getRedirect(myRedirectURL, myPictureName));
			}
			GUI.color = new UnityEngine.Color(1, 1, 1, 1);
			if(GUI.Button(rectIcon, string.Empty, myGuiStyle)) {
				loading = true;
				bannerShowed = true;
				StartCoroutine(getRedirect(myRedirectURL, myPictureName));
			}
			GUI.matrix = tempMatrix;

			// Refreshes every waitTimeNextReload seconds of real time, 300 by default, but not
			// while a tap is loading.
			if (loading == false && timerForReload + waitTimeNextReload < Time.realtimeSinceStartup) {
				timerForReload = Time.realtimeSinceStartup;
				StartCoroutine (createBanner ());
			}
		}
		//show a loading symbol until the site is reached
		if (loading && showBannerInThisLevel) {
			//adjust sizes for icon so it fit in every screen resolution
			float tempProportionHeight = (float)Screen.height / (float)loadImage.height;
			float tempProportionWidth = (float)Screen.width / (float)loadImage.width;
			float howmuchPixel = 0;

			if (tempProportionHeight < tempProportionWidth) {
				howmuchPixel = tempProportionHeight;
			} else {
				howmuchPixel = tempProportionWidth;
			}
			GUI.color = new UnityEngine.Color(1, 1, 1, 1);
			Matrix4x4 tempMatrix = GUI.matrix;
			//adjust speed of the rotation
			if (savedTime < Time.realtimeSinceStartup) {
				rotAngle += 30.0f;
				if (rotAngle >= 360.0f)
					rotAngle = 0.0f;
				savedTime = Time.realtimeSinceStartup + 0.1f;
			}
			GUI.depth = setToFront;
			//rotate the image
			Vector2 pivot = new Vector2(Screen.width/2, Screen.height/2);
			// Drawn centred at one fifth of the fit-to-screen size. The background is drawn before
			// the rotation, so only the symbol turns.
			GUI.DrawTexture(new Rect (Screen.width / 2 - loadImage.width / 2 * howmuchPixel / 5, Screen.height / 2 - loadImage.height / 2 * howmuchPixel / 5, loadImage.width * howmuchPixel / 5, loadImage.height * howmuchPixel / 5), backgroundTexture);
			GUIUtility.RotateAroundPivot(rotAngle, pivot);
			GUI.DrawTexture(new Rect (Screen.width / 2 - loadImage.width / 2 * howmuchPixel / 5, Screen.height / 2 - loadImage.height / 2 * howmuchPixel / 5, loadImage.width * howmuchPixel / 5, loadImage.height * howmuchPixel / 5), loadImage);
			GUI.matrix = tempMatrix;
		}
	}

	IEnumerator getRedirect(string url, string query) {
		// The picture name goes both into the query string and into the redirect_id field, added
		// to a new form with the icon request's fields.
		url = url +"?"+ query;
		formRedirect = new WWWForm();
		foreach (string parameter in GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query.Split ("&"[0])) {
			string[] parameterSplit = parameter.Split ("="[0]);
			if(parameterSplit[0] != string.Empty) formRedirect.AddField(parameterSplit[0], parameterSplit[1]);
		}
		formRedirect.AddField("redirect_id", query);
		HTTP.Request myURL = new HTTP.Request(url, formRedirect);
		myURL.Send();
		float myWaitTime = 0;
		// Waits up to about 5 seconds, and stops early once the request address leaves the ad host
		// or becomes a store link.
		while (((myURL.isDone == false && myWaitTime < 5) || (myURL.state != HTTP.RequestState.Done && myWaitTime > 2 && myURL.isDone == false && myWaitTime < 5)) && myURL.uri.ToString().Contains(".adhost.") && !myURL.uri.ToString().Contains("market://") && !myURL.uri.ToString().Contains("itunes.apple.com")) {
			yield return new WaitForEndOfFrame();

			myWaitTime += Time.deltaTime;
		}
		loading = false; //stop the loading symbol
		// Opens only when the final address left the ad host or is a store link; a timeout still
		// on the ad host opens nothing. "/?" is cut to "?" first.
		if (!myURL.uri.ToString().Contains(".adhost.") || myURL.uri.ToString().Contains("market://") || myURL.uri.ToString().Contains("itunes.apple.com")) {
			Application.OpenURL (myURL.uri.ToString().Replace("/?","?")); //open the url
		}
	}
}
