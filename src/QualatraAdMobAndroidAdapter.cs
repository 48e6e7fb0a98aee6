/*
 * Shows an AdMob banner on Android and keeps its visibility in step with the current scene, the
 * bannerActive flag and network reachability. One instance persists across scene loads, and extra
 * copies destroy themselves in Awake. Start creates the banner once, unless the app is premium,
 * the banner is inactive or the scene is excluded. If Start did not create it, Update does so on a
 * later frame and then hides or shows it every frame. createBanner picks the publisher id from the
 * build id and maps the format enum to an AdMobAndroid banner, reading the display metrics to size
 * the qualatraSmartBanner case.
 */
using UnityEngine;

public class QualatraAdMobAndroidAdapter : MonoBehaviour
{
	public enum bannerFormat {phone320x50, tablet300x250, tablet468x60, tablet728x90, smartBanner, qualatraSmartBanner};

	/// <summary>
	/// Filled only by DisplayMetricsAndroid, and only on an Android device; anywhere else they keep
	/// their default of zero.
	/// </summary>
	public static float Density {get; protected set;}
	public static int DensityDPI {get; protected set;}
	public static int HeightPixels {get; protected set;}
	public static int WidthPixels {get; protected set;}
	public static float ScaledDensity {get; protected set;}
	public static float XDPI {get; protected set;}
	public static float YDPI {get; protected set;}

	public string adMobPublisherId;
	public string adMobPublisherIdAmazon;
	public string adMobPublisherIdSamsung;
	
	public bannerFormat selectedBanner;

	/// <summary>
	/// Set once Start or Update has created a banner, and nothing here clears it, so those two
	/// create at most one banner per instance; createBanner itself can still be called directly, as
	/// ChangeSettingsAndroid does.
	/// </summary>
	private bool _bannerCreated = false;

	[SerializeField] public AdMobAdPlacement placement = AdMobAdPlacement.BottomCenter;
	
	/// <summary>
	/// Scene build indices compared against Application.loadedLevel; a match blocks creation in
	/// Start and forces the banner hidden in Update.
	/// </summary>
	public int[] dontShowBannerOnLevel;

	private bool premiumApp = false;

	public bool bannerActive = false;
	/// <summary>
	/// Set only when Update hides an active banner because the connection dropped, so that
	/// bannerActive is restored on reconnect without re-showing a banner that was switched off on
	/// purpose.
	/// </summary>
	private bool noConnectionHideBanner = false;

	void Awake() 
	{
		// FindObjectsOfType includes this instance, so a count of two or more means another one
		// exists and this one destroys its own GameObject.
		Object[] objs = FindObjectsOfType(GetType());
		//this ensures only one instance of this monobehaviour, this one,will exist	
		if (objs.Length >= 2)
		{
			Destroy(gameObject);                               
		}
	}

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(gameObject);

		if(GameObject.Find("_KC Global Variable - do not destroy"))
		{
			// Premium status comes from the global variables object if it exists; without it
			// premiumApp stays false and ads run.
			premiumApp = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp;
		}

		if(!_bannerCreated && !premiumApp && bannerActive)
		{
			bool displayBanner = true;

			for (int i=0;i<dontShowBannerOnLevel.Length;i++){
				// The loop does not stop at a match; any matching index is enough to block the
				// banner.
				if (dontShowBannerOnLevel[i]==Application.loadedLevel){
					displayBanner = false;
				}
			}

			if(Application.loadedLevelName != "VideoAd" && Application.loadedLevelName != "PrePostAd" && displayBanner)
			{
				createBanner();
				_bannerCreated = true;
			}
		}
	}
	
	public void createBanner()
	{
		// An empty id is replaced by a placeholder, with a warning.
		if(adMobPublisherId == string.Empty){
			Debug.LogWarning("NO PUBLISHER ID FOR ADMOB BANNER ANDROID FOUND!!!! " +
				"- Setting id to standard id.");
			adMobPublisherId = "YOUR_ADMOB_PUBLISHER_ID";
		}
		
		// A store id replaces the main id when it is not empty and the build id contains its store
		// word; the Samsung check runs second, so a build id containing both "amazon" and
		// "samsung" ends up with the Samsung id.
		if(adMobPublisherIdAmazon != string.Empty && GameObject.Find("_KC Global Variable - do not destroy") && GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains("amazon"))
			adMobPublisherId = adMobPublisherIdAmazon;

		if(adMobPublisherIdSamsung != string.Empty && GameObject.Find("_KC Global Variable - do not destroy") && GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id.Contains("samsung"))
			adMobPublisherId = adMobPublisherIdSamsung;

		// Concatenating with an empty string passes "" instead of null to init.
		AdMobAndroid.init("" + adMobPublisherId);
		AdMobAndroid.hideBanner(true);
		
		if(selectedBanner == bannerFormat.phone320x50)
			AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50,placement);
		
		if(selectedBanner==bannerFormat.tablet300x250)
			AdMobAndroid.createBanner(AdMobAndroidAd.tablet300x250,placement);

		if(selectedBanner==bannerFormat.tablet468x60)
			AdMobAndroid.createBanner(AdMobAndroidAd.tablet468x60,placement);

		if(selectedBanner==bannerFormat.tablet728x90)
			AdMobAndroid.createBanner(AdMobAndroidAd.tablet728x90,placement);
	
		if(selectedBanner==bannerFormat.smartBanner)
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner,placement);

		if(selectedBanner==bannerFormat.qualatraSmartBanner)
		{
			// Example: landscape 1920x1080 at 440 dpi gives 4.36 by 2.45 inches, a diagonal of
			// about 5.0, so the phone banner; 1280x800 at 213 dpi gives 6.01 by 3.76, about 7.1,
			// so the smart banner. Portrait always gets the smart banner.
			DisplayMetricsAndroid();
			
			float widthInch = WidthPixels/XDPI;
			float heightInch = HeightPixels/YDPI;

			if(WidthPixels > HeightPixels)
			{
				if(Mathf.Sqrt(Mathf.Pow(widthInch,2)+Mathf.Pow(heightInch,2)) < 6.5f)
				{
					// show phone size banner
					AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50,placement);
				}
				else
				{
					// show smart banner
					AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner,placement);
				}

			}
			else
			{
				// show smart banner
				AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner,placement);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!premiumApp)
		{
			bool onDenyLevel = false;

			for (int i=0;i<dontShowBannerOnLevel.Length;i++){
				if (dontShowBannerOnLevel[i]==Application.loadedLevel){
					AdMobAndroid.hideBanner(true);
					onDenyLevel = true;
				}
			}

			// The two ad scenes count as excluded levels, and the banner is hidden there once it
			// exists.
			if(Application.loadedLevelName == "VideoAd" || Application.loadedLevelName == "PrePostAd")
			{
				onDenyLevel = true;
				if(_bannerCreated){
					AdMobAndroid.hideBanner(true);
				}
			}

			// Unlike Start, this ignores bannerActive: an inactive banner is still created here
			// and hidden at once, so later changes to bannerActive only need the show and hide
			// branches below.
			if(!_bannerCreated && !onDenyLevel)
			{
				createBanner();
				_bannerCreated = true;

				if(!bannerActive)
					AdMobAndroid.hideBanner(true);
			}
			else if(_bannerCreated && !onDenyLevel)
			{
				if(!bannerActive)
					AdMobAndroid.hideBanner(true);
				else
					AdMobAndroid.hideBanner(false);
			}
			else if(_bannerCreated && !bannerActive)
			{
				AdMobAndroid.hideBanner(true);
			}

			// An active banner is hidden once when the connection drops; the flag prevents re-entry
			// each frame while offline and marks the banner to show again once back online.
			if(Application.internetReachability != NetworkReachability.NotReachable
			   && _bannerCreated
			   && !onDenyLevel && noConnectionHideBanner)
			{
				// These writes to bannerActive are acted on by the visibility branches above on
				// the next frame, not this one.
				bannerActive = true;
				noConnectionHideBanner = false;
			}
			else if(Application.internetReachability == NetworkReachability.NotReachable
			        && _bannerCreated && bannerActive && !onDenyLevel
			        && !noConnectionHideBanner)
			{
				bannerActive = false;
				noConnectionHideBanner = true;
			}
		}
	}

	private void DisplayMetricsAndroid() 
	{
		// Off Android the metrics stay zero, so in createBanner the inch sizes become NaN,
		// WidthPixels > HeightPixels is false, and qualatraSmartBanner falls back to the smart
		// banner.
		if(Application.platform != RuntimePlatform.Android){
			return;
		}
		
		// Retrieve the player's activity
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			// Instantiate metrics object
			using(AndroidJavaClass jcMetrics = new AndroidJavaClass("android.util.DisplayMetrics")){
				// Fill metrics object with values
				using(AndroidJavaObject jo = new AndroidJavaObject("android.util.DisplayMetrics", new object[0])){
					using(AndroidJavaObject jdActivity = jc.GetStatic<AndroidJavaObject>("currentActivity")){
						using(AndroidJavaObject jdWindowManager = jdActivity.Call<AndroidJavaObject>("getWindowManager", new object[0])){
							using(AndroidJavaObject jdDefaultDisplay = jdWindowManager.Call<AndroidJavaObject>("getDefaultDisplay", new object[0])){
								// getMetrics fills the passed DisplayMetrics object in place,
								// which is why the fields are read from jo afterwards.
								jdDefaultDisplay.Call("getMetrics", new object[] { jo });
								
								// Update metrics properties
								Density = jo.Get<float>("density");
								DensityDPI = jo.Get<int>("densityDpi");
								HeightPixels = jo.Get<int>("heightPixels");
								WidthPixels = jo.Get<int>("widthPixels");
								ScaledDensity = jo.Get<float>("scaledDensity");
								XDPI = jo.Get<float>("xdpi");
								YDPI = jo.Get<float>("ydpi");
							}
						}
					}
				}
			}
		}
	}
}
