/*
 * Picks and plays one full-screen video ad on Android from several ad networks, in an order
 * fetched from a server, and reports the outcome to a caller. A caller passes a GameObject to
 * QualatraShowVideoAd. Unless the device is offline, not Android, or premiumApp is set,
 * GetMyAdsPriorityList posts the app query, refills adOrder from the comma-separated reply and
 * calls internalShowAd. internalShowAd walks adOrder from actualAd, skips networks that are
 * disabled or have no ad ready, and calls the matching play method, whose first call starts the ad
 * and sets adStarted. When the app resumes, OnApplicationPause or Update calls internalShowAd
 * again, which sends the same play method into its second branch to decide whether the ad counts,
 * log it with adPlayedLog, or try the next network. The result reaches the caller as a
 * QualatraVideoAdFinished message carrying adSeen, while adStarted, actualAd, delayFrames and
 * backFromPause carry the state between these paths.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;


/**
 * AdPlayer will manage the calls to Viewster, YuMe and Qualatra as well as deciding which one
 * is to be played based on their stored priority in the MiviRen database
 * 
 **/

public class AdPlayer : MonoBehaviour {
	
	/**
     * adOrder is the list that decides the order of advertisment calls
     **/
	public string[] adOrder;
	
	/// <summary>
	/// Selects which content category arrays BrightRollInit sends; All has no branch there, so it
	/// keeps the default arrays.
	/// </summary>
	public enum BrightRollIntCategories
	{
		Entertainment,
		WomenLifestyle,
		TalkingKids,
		Man,
		GunFight,
		All
	}
	public BrightRollIntCategories BrightRollCategories;

	/// <summary>
	/// Passed to AdColony.Configure in StartLater; AdColonyZoneId is also the zone whose
	/// availability internalShowAd checks.
	/// </summary>
	public string AdColonyAppId;
	public string AdColonyZoneId;
	public string AdColonyZoneIdAnyNumber;
	public string VungleId;
	/// <summary>
	/// None, or a VungleApproxAge of zero or less, makes StartLater initialise Vungle with the id
	/// only, without age or gender.
	/// </summary>
	public enum VungleIntGender
	{
		Male,
		Female,
		None
	}
	public VungleIntGender VungleGender;
	/// <summary>
	/// Awake gives all three ids a default when empty; within this class only adMobPublisherId is
	/// passed to AdMob.
	/// </summary>
	public string adMobPublisherId;
	public string adMobPublisherIdAmazon;
	public string adMobPublisherIdSamsung;

	
	/// <summary>
	/// Gates every Debug.Log in this class; the LogWarning calls in Awake are always written.
	/// </summary>
	public bool debugMessages = false;
	
	/// <summary>
	/// When set, a list received from the server is thrown away, so adOrder keeps its inspector or
	/// earlier values.
	/// </summary>
	public bool testMode = false;
	
	/**
     * One black texture that is shown while ads are playing, please do not change this!
     **/
	public Texture2D blackTexture;
	
	private bool adSeen;//says if the ad has been seen, if so then the ad was good and won't be played again
	/// <summary>
	/// Index into adOrder of the network being tried; skipped entries and each play method's finish
	/// branch advance it.
	/// </summary>
	private int actualAd;//which of the videoproviders was tried during the last round
	private bool showTheAd=false;//loop starting the first video provider
	private bool showingAd=false;//Do not unpause the game while ads are showing
	/// <summary>
	/// YuMePlayVideo and BrightRollPlayVideo also write it, and YuMePlayVideo measures its own 5
	/// second threshold from it.
	/// </summary>
	private float myTime=0f;//qualatra specific: time when video started - for playing longer than 50% of video
	
	private bool adStarted;//is the ad already sarted?
	/// <summary>
	/// Set by the Viewster, Applifier and AdColony callbacks; it ends the frame countdown in Update
	/// early and decides adSeen for those networks.
	/// </summary>
	private bool adViewed;
	/// <summary>
	/// Set to 3 when some networks start; after a resume, Update counts it down before the finish
	/// branch runs.
	/// </summary>
	private int delayFrames;//for not calling the reward to early
	/// <summary>
	/// Set on every resume; Update acts on it only while adStarted is true.
	/// </summary>
	private bool backFromPause;
	/// <summary>
	/// Read from GlobalVariables in StartLater; when true, QualatraShowVideoAd reports at once
	/// without trying any network.
	/// </summary>
	private bool premiumApp = false;
	/// <summary>
	/// Records whether deactivateQuitMenu hid myQuitMenu, so activateQuitMenu re-enables only a
	/// menu this class turned off.
	/// </summary>
	private bool setQuitMenu = false;
	private GameObject myQuitMenu;
	
	/// <summary>
	/// Both are read in StartLater; myAppName is inserted into the server URLs, and myAppBuildID
	/// builds the store link in BrightRollInit.
	/// </summary>
	string myAppName;
	string myAppBuildID;
		
	/// <summary>
	/// Bounds in seconds for QualatraShowVideoAdTimed; Random.Range on ints excludes the maximum,
	/// so the defaults give 200 to 499.
	/// </summary>
	public int videoTimedMinWait = 200;
	public int videoTimedMaxWait = 500;
	
	/// <summary>
	/// Each flag decides in StartLater whether that network is initialised and in internalShowAd
	/// whether its adOrder entry is played or skipped.
	/// </summary>
	public bool YuMeActive = true;
	public bool QualatraActive = true;
	public bool ViewsterActive = true;
	public bool BrightRollActive = true;
	public bool AdColonyActive = true;
	public bool ApplifierActive = true;
	public bool VungleActive = true;
	public bool AdmobActive = true;
	
	public string YuMeDomainId = "YOUR_YUME_DOMAIN_ID";
	public string YuMeQsParams = "pubchannel=talkingcat";	
	
	public int BrightRollAdId = 1234567;
	public int BrightRollAdIdTablet = 1234568;
	
	/// <summary>
	/// Sent to Vungle only together with a gender other than None.
	/// </summary>
	public int VungleApproxAge = 16;
	
	/// <summary>
	/// Copied in Awake to the ApplifierImpactMobile component on a child, which must exist.
	/// </summary>
	public string ApplifierGameId = "YOUR_APPLIFIER_GAME_ID";
		
	/// <summary>
	/// Becomes true through the delegate registered in StartLater; no code here sets it back to
	/// false.
	/// </summary>
	bool ApplifierCampaignsAvailable = false;
	
	/// <summary>
	/// Number of frames StartLater waits while the first scene is still loaded.
	/// </summary>
	int waitFramesBeforeActivating = 10;

	/// <summary>
	/// Created only when VungleActive is true at startup.
	/// </summary>
	VungleWarpper VungleInstance;
	
	/// <summary>
	/// Set by interstitialReceivedAdEvent and cleared in AdmobInterstitial's finish branch, which
	/// then requests the next interstitial.
	/// </summary>
	bool adMobInterstitialReady = false;
	
	/// <summary>
	/// The last object passed to QualatraShowVideoAd; it is overwritten even while an ad is already
	/// showing, so the latest caller gets the result.
	/// </summary>
	GameObject MessageBackObject;
	
	WWWForm form;
		
	/// <summary>
	/// The banner hidden by deactivateBanners, or null if it was already inactive, so
	/// activateBanners restores only a banner this class hid.
	/// </summary>
	GameObject myBanner;
	
	/// <summary>
	/// Time base for QualatraShowVideoAdTimed; QualatraShowVideoAd, the timed call and
	/// OnLoadingLevel reset it.
	/// </summary>
	private float waitStartTimeSave;
	
	
	/// <summary>
	/// Runs on every platform, before Start's Android check: it gives the object a fixed name,
	/// keeps it across scene loads and fills empty ids with defaults.
	/// </summary>
	void Awake()
	{
		name = "QualatraVideoAds";
		
		DontDestroyOnLoad(gameObject);
		
		form = new WWWForm();
		
		if (adMobPublisherId == string.Empty)
		{
			Debug.LogWarning("NO adMobPublisherId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherId = "YOUR_ADMOB_PUBLISHER_ID";
		}
		if (adMobPublisherIdAmazon == string.Empty)
		{
			Debug.LogWarning("NO adMobPublisherIdAmazon in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdAmazon = "YOUR_ADMOB_PUBLISHER_ID";
		}
		if (adMobPublisherIdSamsung == string.Empty)
		{
			Debug.LogWarning("NO adMobPublisherIdSamsung in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			adMobPublisherIdSamsung = "YOUR_ADMOB_PUBLISHER_ID";
		}
		// Only the phone placement id is checked; a zero BrightRollAdIdTablet stays zero.
		if (BrightRollAdId == 0)
		{
			Debug.LogWarning("NO BrightRollAdId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			BrightRollAdId = 1234567;
		}
		if (AdColonyAppId == string.Empty)
		{
			Debug.LogWarning("NO AdColonyAppId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyAppId = "YOUR_ADCOLONY_APP_ID";
		}
		if (AdColonyZoneId == string.Empty)
		{
			Debug.LogWarning("NO AdColonyZoneId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyZoneId = "YOUR_ADCOLONY_ZONE_ID";
		}
		if (AdColonyZoneIdAnyNumber == string.Empty)
		{
			Debug.LogWarning("NO AdColonyZoneIdAnyNumber in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			AdColonyZoneIdAnyNumber = "YOUR_ADCOLONY_ZONE_ID";
		}
		if (VungleId == string.Empty)
		{
			Debug.LogWarning("NO VungleId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			VungleId = "YOUR_VUNGLE_APP_ID";
		}
		if (ApplifierGameId == string.Empty)
		{
			Debug.LogWarning("NO ApplifierGameId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			ApplifierGameId = "YOUR_APPLIFIER_GAME_ID";
		}
		// Runs after the empty check above, so the child component gets the defaulted id when none
		// was set.
		GetComponentInChildren<ApplifierImpactMobile>().gameId = ApplifierGameId;
		if (YuMeDomainId == string.Empty)
		{
			Debug.LogWarning("NO YuMeDomainId in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			YuMeDomainId = "YOUR_YUME_DOMAIN_ID";
		}
		if (YuMeQsParams == string.Empty)
		{
			Debug.LogWarning("NO YuMeQsParams in AdPlayer.cs Video ADS FOUND!!!! - Setting id to standard id.");
			YuMeQsParams = "pubchannel=talkingcat";
		}
	}
	
	public void ApplifierImpactCampaignsAvailable()
	{
		ApplifierCampaignsAvailable = true;
	}
	
	/// <summary>
	/// The placeholder marker is replaced with myAppName on the field itself at the first fetch, so
	/// later fetches reuse the already replaced URL.
	/// </summary>
	string AdPriorityURL = "http://§§§.android.miviren.org/android/ad/videoad/videoad_unity_android.pl";
	/// <summary>
	/// While realtime is below this value, GetMyAdsPriorityList fetches nothing and ends the
	/// request at once with adSeen false; the server reply and adPlayedLog set it.
	/// </summary>
	float timeToWaitTillNewList = 0f;//saves the last time
	
	/// <summary>
	/// Key=value pairs joined by '&amp;', taken from GlobalVariables and posted as form fields to
	/// both server calls.
	/// </summary>
	string postQuery = string.Empty;
	/// <summary>
	/// Native progress dialog, created only on Android; activateIndicator and stopIndicator call
	/// into it.
	/// </summary>
	AndroidJavaObject progressIntent;
	/// <summary>
	/// Set in BrightRollInit and used for the availability check and playAd.
	/// </summary>
	AndroidJavaClass brightRollIntent;
	/// <summary>
	/// Result of playAd; BrightRollPlayVideo's finish branch treats the ad as seen only when it is
	/// true.
	/// </summary>
	bool brightRollResult = false;
	float playStartTime = 0f;//if not start in 20 Seconds then it wont start
	
	/// <summary>
	/// Off Android this returns before progressIntent exists; QualatraShowVideoAd's platform check
	/// keeps the indicator calls from running there.
	/// </summary>
	void Start () {
		
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		string color = "#000000";
		
		progressIntent = new AndroidJavaObject("com.kauf.util.ProgressDialog", color);
		
		progressIntent.Call("setVisibility",false);
		
		StartCoroutine(StartLater());		
	}
	
	/// <summary>
	/// Waits up to waitFramesBeforeActivating frames while scene 0 is loaded, then waits with no
	/// limit for the global variables object. It reads the settings and then initialises each
	/// active network. BrightRollInit depends on myAppBuildID read here, so it has to come after
	/// this step.
	/// </summary>
	IEnumerator StartLater()
	{
		int count = waitFramesBeforeActivating;
		
		while (count > 0 && Application.loadedLevel == 0)
		{
			yield return new WaitForEndOfFrame();
			count--;
		}
		
		int waitCounter = 0;
		
		while(!GameObject.Find("_KC Global Variable - do not destroy")) //reading the store link for amazon and samsung // read server url
		{
			yield return new WaitForEndOfFrame();
			waitCounter--;
		}
		
		if (GameObject.Find("_KC Global Variable - do not destroy"))
		{
			premiumApp=(GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().premiumApp);
			postQuery=(GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query);
			myAppName=(GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_name);
			myAppBuildID=(GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_build_id);
		}
		
		if (ApplifierActive)
		{
			ApplifierImpactMobile.setCampaignsAvailableDelegate(ApplifierImpactCampaignsAvailable);
			ApplifierImpactMobile.setCloseDelegate(ApplifierImpactClose);
			ApplifierImpactMobile.setOpenDelegate(ApplifierImpactOpen);
			ApplifierImpactMobile.setCampaignsFetchFailedDelegate(ApplifierImpactCampaignsFetchFailed);
			ApplifierImpactMobile.setVideoCompletedDelegate(ApplifierImpactVideoCompleted);
			ApplifierImpactMobile.setVideoStartedDelegate(ApplifierImpactVideoStarted);
		}
		
		if (ViewsterActive)
		{
			// Started, clicked and completed all set adViewed, so any one of them makes
			// ViewsterPlayVideo's finish branch count the ad.
			var ViewsterInstance = FindObjectOfType(typeof(ViewsterAdPlayer)) as ViewsterAdPlayer;
			
			if (ViewsterInstance != null)
			{
				ViewsterInstance.AdStarted = () =>
				{
					adViewed = true;
				};
				ViewsterInstance.AdClicked = () =>
				{
					adViewed = true;
				};
				ViewsterInstance.AdCompleted = () =>
				{
					adViewed = true;
				};
			}
		}
		
		if (AdColonyActive)
		{
			AdColony.OnVideoStarted  = AdColonyOnVideoStarted;
			AdColony.Configure( "1.0", AdColonyAppId, AdColonyZoneId, AdColonyZoneIdAnyNumber );
		}
		
		if (VungleActive)
		{
			VungleInstance = new VungleWarpper();
			// Male is the starting value of myGender, so only Female needs to be mapped
			// explicitly.
			if (VungleGender != VungleIntGender.None && VungleApproxAge > 0)
			{
				VungleWarpper.Gender myGender = VungleWarpper.Gender.GENDER_MALE;
				if (VungleGender == VungleIntGender.Female)
				{
					myGender = VungleWarpper.Gender.GENDER_FEMALE;
				}
				
				VungleInstance.init(VungleId,VungleApproxAge,myGender);
			}
			else
			{
				VungleInstance.init(VungleId);
			}
		}
		
		// Of these handlers, only interstitialReceivedAdEvent changes state; the first
		// interstitial is requested at once so it can be ready before the first show.
		if (AdmobActive)
		{
			AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
				
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
				
			AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
				
			AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
				
			AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
			
			AdMobAndroid.init("" + adMobPublisherId);
			
			AdMobAndroid.requestInterstital( adMobPublisherId );
		}
		
		if (YuMeActive)
		{
			YuMeInit();
		}
		
		if (BrightRollActive)
		{
			BrightRollInit();
		}
	}
	
	/// <summary>
	/// If the cooldown has passed, it shows the spinner, hides the banner, posts the query,
	/// replaces adOrder when a usable reply arrives, sets the next cooldown and calls
	/// internalShowAd. Otherwise it resets the state and reports adSeen false to the caller without
	/// trying any network.
	/// </summary>
	IEnumerator GetMyAdsPriorityList()
	{
		if (timeToWaitTillNewList < Time.realtimeSinceStartup)
		{
			activateIndicator();
			
			deactivateBanners();
			
			AdPriorityURL = AdPriorityURL.Replace("§§§",myAppName);
			
			// Entries with an empty key, such as one left by a trailing '&', are skipped; each
			// other entry needs an '=' to supply parameterSplit[1].
			string[] postArray = postQuery.Split("&"[0]);
			
			form = new WWWForm();
			foreach (string parameter in postArray)
			{
    			string[] parameterSplit = parameter.Split("="[0]);
					
				if (parameterSplit[0] != string.Empty)
				{				
					form.AddField(parameterSplit[0], parameterSplit[1]);
				}
  			}
			
			bool listReceived = false;
			HTTP.Request myAdsPriorityListResult = new HTTP.Request(AdPriorityURL,form);
			myAdsPriorityListResult.Send();
			float myWaitTime = Time.realtimeSinceStartup;
			// The second clause holds only when the first one also holds, so in effect the loop
			// ends as soon as the request is done or 3 seconds have passed.
			while (!myAdsPriorityListResult.isDone && myWaitTime + 3.0f > Time.realtimeSinceStartup || myAdsPriorityListResult.state != HTTP.RequestState.Waiting && myWaitTime + 2.0f > Time.realtimeSinceStartup && !myAdsPriorityListResult.isDone && myWaitTime + 7.0f > Time.realtimeSinceStartup)
			{
				yield return new WaitForEndOfFrame();
			}

			// The checks run left to right, so response is read only once the request has finished
			// without an exception; replies containing html or Not Found count as failures.
			if (myAdsPriorityListResult.exception != null || !myAdsPriorityListResult.isDone || myAdsPriorityListResult.response.Text.Contains("html") || myAdsPriorityListResult.response.Text.Contains("Not Found"))
			{
				listReceived=false;
			}
			else
			if (myAdsPriorityListResult.response.Text != string.Empty && myAdsPriorityListResult.response.Text != null)
			{
				listReceived=true;
			}
			else
			{				
				listReceived=false;
			}
			
			if (testMode)
			{
				listReceived=false;
			}
			
			// Without a list, adOrder keeps whatever it held before, from the inspector or from
			// the last list.
			if (listReceived)
			{
				// Every slot is cleared first, so a shorter list leaves empty strings, which
				// internalShowAd skips through its default case.
				int i =0;
				while (adOrder.Length-1 >= i)
				{
					adOrder[i] = string.Empty;
					i++;
				}
					
				string[] tempArray;
				tempArray = myAdsPriorityListResult.response.Text.Split(","[0]);
				// The server's list may hold more networks than the inspector gave slots for.
				System.Array.Resize(ref adOrder, Mathf.Max(adOrder.Length, tempArray.Length));
				int ii =0;
				foreach (string parameter in tempArray)
				{
					if (debugMessages)
						{Debug.Log ("VAD---priority---->>>>> "+parameter);}
					adOrder[ii]=parameter;
					ii++;
				}
				
				string[] myWait;
				
				// A first entry with a positive integer after ':' pauses refetching; for example,
				// a suffix of 60 read at realtime 100 sets timeToWaitTillNewList to 160.
				myWait = adOrder[0].Split(":"[0]);
				
				if (myWait.Length > 1)
				{
					int myIntWait = 0;
					int.TryParse(myWait[1], out myIntWait);
					
					if (myIntWait > 0)
					{
						timeToWaitTillNewList=(Time.realtimeSinceStartup+myIntWait);
					}
					else
					{
						timeToWaitTillNewList=0f;
					}
				}
				else
				{
					timeToWaitTillNewList=0f;
				}
			}
			
			
			// Runs whether or not a list arrived, using the current adOrder.
			internalShowAd();
		}
		else
		{
			showingAd = false;
			adViewed = false;
			adSeen = false;
			actualAd = 0;
			delayFrames = 0;
			showTheAd = false;
			adStarted = false;
			backFromPause = false;
			showingAd = false;
			AudioListener.pause = false;
			
			if (MessageBackObject)
			{
				MessageBackObject.SendMessage("QualatraVideoAdFinished", adSeen, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// While an ad is marked started, a full-screen black texture at a very low depth is drawn in
	/// front of all other GUI to hide the game between native ads.
	/// </summary>
	void OnGUI()
	{
		if (adStarted)
		{
			GUI.depth = -200000000;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTexture, ScaleMode.StretchToFill, false);
    	}
	}
	
	/// <summary>
	/// Handles a resume while an ad is running. With delayFrames 3 it becomes 2 on the first frame
	/// and 1 on the second, and then internalShowAd runs the finish branch, earlier if adViewed is
	/// set. With delayFrames 0 the second block finishes at once. Either block clears
	/// backFromPause, so only one of them fires in a frame.
	/// </summary>
	void Update ()
	{
		if (!showTheAd && adStarted && delayFrames>0 && backFromPause)
		{
			activateQuitMenu();
			
			delayFrames = delayFrames -1;
			if (delayFrames <= 1 || adViewed)
			{
				backFromPause = false;
				delayFrames = 0;
				internalShowAd();
				
			}
		}

		if (!showTheAd && adStarted && delayFrames==0 && backFromPause)
		{
			backFromPause = false;
			delayFrames = 0;
			internalShowAd();
		}
	}

	
	//method called from extern mainly by menu item controller
	public void QualatraShowVideoAd (GameObject messageObj)
	{
		// A request made while showingAd is set only swaps the receiver. Otherwise all flags are
		// reset and the list is fetched, but only on a reachable Android device without
		// premiumApp; in any other case the caller is told at once with adSeen false.
		MessageBackObject = messageObj;			
		
		if (showingAd)
		{
			return;
		}
				
		showingAd = true;
		showTheAd = true;
		adViewed = false;
		adSeen = false;//nur noch die ad argument function erlaubt setzen von adSeen auf true
		actualAd = 0;
		delayFrames = 0;
		adStarted = false;
		backFromPause = false;
		
		// playStartTime starts the 20 second window in which internalShowAd may still start a
		// network.
		waitStartTimeSave=Time.realtimeSinceStartup;
		playStartTime=Time.realtimeSinceStartup;
		
		if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform == RuntimePlatform.Android && !premiumApp)
		{
			StartCoroutine(GetMyAdsPriorityList());
		}
		else
		{
			showingAd = false;
			AudioListener.pause = false;
			if (MessageBackObject)
			{
				MessageBackObject.SendMessage("QualatraVideoAdFinished", adSeen, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
		
	
	// Calls the above interface method with some delay to the obj specified
	public void QualatraShowVideoAdTimed (GameObject messageObj)
	{
		// A fresh random wait is drawn on each call, and calls that come too early are dropped,
		// not postponed. For example, with the last start at 100 and a draw of 350, nothing
		// happens until realtime reaches 450.
		float randomTime=Random.Range(videoTimedMinWait,videoTimedMaxWait);
		
		if (waitStartTimeSave+randomTime<=Time.realtimeSinceStartup)
		{
			waitStartTimeSave=Time.realtimeSinceStartup;
			QualatraShowVideoAd(messageObj);
		}
	}
		
	void OnLoadingLevel()
	{
		waitStartTimeSave=Time.realtimeSinceStartup;
	}
    
	/// <summary>
	/// Hides the banner through its adapter flag only if it is active; an inactive banner clears
	/// myBanner so activateBanners leaves it alone.
	/// </summary>
	void deactivateBanners()
	{
		//deactivate ads banners for admob
		if (GameObject.Find("AdMobBanner Android"))
		{
			myBanner = GameObject.Find("AdMobBanner Android");
			if (myBanner.activeSelf)
			{
				myBanner.GetComponent<QualatraAdMobAndroidAdapter>().bannerActive=false;
			}
			else
			{
				myBanner=null;
			}
		}
	}

	void activateBanners()
	{
		//activate ads banners for admob
		if (myBanner != null)
		{
			myBanner.GetComponent<QualatraAdMobAndroidAdapter>().bannerActive=true;
		}
	}
	
	void deactivateQuitMenu()
	{
		//during ads it should not be possible to call the back button menu, so this is deactivated the time
		setQuitMenu = false;
		if (GameObject.Find("Quit Menu"))
		{
			myQuitMenu = GameObject.Find("Quit Menu");
			if (myQuitMenu.activeSelf)
			{
				myQuitMenu.SetActive(false);
				setQuitMenu=true;
			}
		}
	}

	/// <summary>
	/// Clears setQuitMenu, so after the first call further calls do nothing until
	/// deactivateQuitMenu hides the menu again.
	/// </summary>
	void activateQuitMenu()
	{
		//after ads the back button menu is activated
		if (setQuitMenu)
		{
			myQuitMenu.SetActive(true);
		}
		setQuitMenu = false;
	}

	void activateIndicator()
	{
		// Both indicator methods check visibility first and change it only when needed;
		// progressIntent exists only on Android.
		if (!progressIntent.Call<bool>("isVisible"))
		{
			progressIntent.Call("setVisibility",true);
		}
	}
	
	void stopIndicator()
	{
		//stop the waiting indicator
		if (progressIntent.Call<bool>("isVisible"))
		{
			progressIntent.Call("setVisibility",false);
		}
	}

	/// <summary>
	/// Sets a 7 second cooldown, posts the network name and the query fields except own_apps, and
	/// then applies the reply: a positive integer n makes the cooldown now plus n, and any other
	/// text clears it. For example, "120" at 500 gives 620. If there is no reply, the cooldown set
	/// before sending stays.
	/// </summary>
	IEnumerator adPlayedLog(string adnetwork)
	{
		//with this call we write isn the MiviRen Database that the Ad was played for that App
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			timeToWaitTillNewList=Time.realtimeSinceStartup+7f;
			string myUrl ="http://"+myAppName+".android.miviren.org/android/ad/videoad/adnw_unity.pl";
			WWWForm myForm = new WWWForm();
			myForm.AddField("ad_network", adnetwork); 
			
			string[] postArray = postQuery.Split("&"[0]);
			
			foreach (string parameter in postArray)
			{
    			string[] parameterSplit = parameter.Split("="[0]);
				if (parameterSplit[0] != string.Empty && parameterSplit[0] != "own_apps")
				{
					myForm.AddField(parameterSplit[0], parameterSplit[1]);
				}
  			}
			
			HTTP.Request logad = new HTTP.Request(myUrl,myForm);
			logad.Send();
			float myWaitTime = Time.realtimeSinceStartup;
			// As in GetMyAdsPriorityList, the second clause is covered by the first, so the wait
			// is at most 7 seconds.
			while (!logad.isDone && myWaitTime + 7.0f > Time.realtimeSinceStartup || logad.state != HTTP.RequestState.Waiting && myWaitTime + 2.0f > Time.realtimeSinceStartup && !logad.isDone && myWaitTime + 7.0f > Time.realtimeSinceStartup)
			{
				yield return new WaitForEndOfFrame();
			}
			if (logad.isDone && logad.response != null && logad.response.Text != string.Empty)
			{
				int myIntWait = 0;
				int.TryParse(logad.response.Text, out myIntWait);
				
				if (myIntWait > 0)
				{
					timeToWaitTillNewList=Time.realtimeSinceStartup+myIntWait;
				}
				else
				{
					timeToWaitTillNewList=0f;
				}
			}
			if (debugMessages)
			{Debug.Log ("VAD ++++++++++++++ just logged the ad for "+adnetwork);}
		}
	}
	
	//	
	//the main method that decides which movie is to play and checks if a videoad network provides an ad
	//	
	void internalShowAd()
	{
		 
		// Serves both to start and to resume. With adStarted false it starts the first available
		// network; with adStarted true the availability checks are bypassed, so the current
		// entry's play method reaches its finish branch. Play methods call this again to try the
		// next entry, and the outer loop stops because adShown is already true.
		showTheAd = false;
		
		// In the editor or offline no network is tried, and the code below reports to the caller.
		if (Application.internetReachability != NetworkReachability.NotReachable && Application.isEditor!=true)
		{					
			if (debugMessages)
			{Debug.Log ("VAD+INTERNEAL_SHOWAD++++++++++++++++++++++++++ start ads");}		
		
			bool adShown = false;
			
			//Someone has to pause the game and the audio listener to deactivate all FX
			AudioListener.pause = true;
			
			// The entry is read at actualAd, and each skip advances both actualAd and ind. For
			// example, with {"vungle","adcolony"} and no Vungle ad, actualAd goes from 0 to 1 and
			// the next pass plays AdColony.
			for (int ind = actualAd; (adOrder.Length-1)>=ind && !adShown; ind ++)
			{
				// Once 20 seconds have passed since the request and nothing is playing, no further
				// networks are tried.
				if (playStartTime+20f < Time.realtimeSinceStartup && adStarted==false)
				{
					ind=(adOrder.Length+10000);
					break;
				}
				
				// Keys must match exactly in lower case; empty strings, unknown names and entries
				// with a ':' suffix all fall to default and are skipped.
				switch(adOrder[actualAd])
				{
				case "qualatra":
					if (QualatraActive == false)
					{
						actualAd = actualAd+1;
					}
					else
					{
						adShown = true;
						QualatraPlayVideo();
					}
					break;
				case "viewster":
					if (ViewsterActive == false)
					{
						actualAd = actualAd+1;
					}
					else
					{
						adShown = true;
						ViewsterPlayVideo();
					}
					break;
				case "yume":
					if (YuMeActive == false)
					{
						actualAd = actualAd+1;
					}
					else
					{
						adShown = true;
						YuMePlayVideo();
					}
					break;
				case "applifier":
					if (ApplifierActive == false)
					{
						actualAd = actualAd+1;
					}
					else
					{
						if (ApplifierCampaignsAvailable || adStarted)
						{
							adShown = true;
							ApplifierPlayVideo();
						}
						else
						{
							actualAd = actualAd+1;
						}
					}
					break;
				case "vungle":
					if (VungleActive == false)
					{
						actualAd = actualAd+1;
					}
					else
					{
						if (VungleInstance.isVideoAvailable() || adStarted)
						{
							adShown = true;
							VunglePlayVideo();
						}
						else
						{
							actualAd = actualAd+1;
						}
					}
					break;
				case "adcolony":
					if (AdColonyActive == false)
					{
						actualAd = actualAd+1;
					}
					else
					{
						if (AdColony.IsVideoAvailable(AdColonyZoneId) || adStarted)
						{
							adShown = true;
							AdColonyPlayVideo();
						}
						else
						{
							actualAd = actualAd+1;
						}
					}
					break;
				case "brightroll":
					if (BrightRollActive == false)
					{
						actualAd = actualAd+1;
					}
					else
					{
						if (brightRollIntent.CallStatic<bool>("isAdAvailable") || adStarted)
						{
							adShown = true;
							BrightRollPlayVideo();
						}
						else
						{
							actualAd = actualAd+1;
						}
					}
					break;
				case "admobinterstitial":
					if (!AdmobActive)
					{
						actualAd = actualAd+1;
					}
					else
					{
						if (adMobInterstitialReady || adStarted)
						{
							adShown = true;
							AdmobInterstitial();
						}
						else
						{
							actualAd = actualAd+1;
						}
					}
					break;
				default:
					actualAd = actualAd+1;
					break;
				}
			}
		}
		
		// When nothing is playing, the spinner and banner are restored, audio resumes and the
		// caller gets adSeen, which is true after a finish branch counted the ad.
		if (!adStarted)
		{
			stopIndicator();
			
			activateBanners();
		}
		
		if (!adStarted)
		{
			showingAd = false;
			
			AudioListener.pause = false;
			
			//ggf submethod im aufrufenen Script abfragen und dann eventuelle variablen mitübergeben
			if (MessageBackObject)
			{
				MessageBackObject.SendMessage("QualatraVideoAdFinished", adSeen, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Resets everything after a counted ad or when offline; clearing showingAd lets the next
		// QualatraShowVideoAd call through.
		if (adSeen || Application.internetReachability == NetworkReachability.NotReachable)
		{
			
			showingAd = false;
			adViewed = false;
			adSeen = false;//nur noch die ad argument function erlaubt setzen von adSeen auf true
			actualAd = 0;
			delayFrames = 0;
			showTheAd = false;
			adStarted = false;
			backFromPause = false;
			
			activateQuitMenu();
			stopIndicator();
		}
	}
	
	/// <summary>
	/// Registered as delegates in StartLater; they change no state, and adViewed comes from the
	/// started and completed callbacks below.
	/// </summary>
	public void ApplifierImpactClose()
	{
		//usually used for custom code.
    	//Called when a campaign closes.
   	}
	
	public void ApplifierImpactOpen()
	{
		//usually used for custom code.  
		//Called when a campaign opens.
	}
		
	public void ApplifierImpactCampaignsFetchFailed()
	{
		//we check if campaign is availiable before
	}
	
	/// <summary>
	/// adViewed is set even when skipped is true, so a skipped Applifier video still counts as
	/// seen.
	/// </summary>
	public void ApplifierImpactVideoCompleted(string rewardItemKey, bool skipped)
    {
        adViewed = true;
    }
	
	public void ApplifierImpactVideoStarted()
    {
        adViewed = true;
    }
	
	//	
	//method called when the game is beeing paused so the video ad start after the ios menu
	//please try to Show Ads Later because on this moment the show ad action results differently on iOS device
	//
	public void OnApplicationPause(bool pauseStatus)
	{
		// On resume it pauses audio again if an ad is running and sets backFromPause. If
		// delayFrames is pending and adViewed is false, Update's countdown takes over; otherwise a
		// running ad is finished here at once. Qualatra, YuMe and BrightRoll never set
		// delayFrames, so they always finish here.
		if (debugMessages)
		{Debug.Log ("VAD*PAUSE*********************************************** pause ---"+ pauseStatus + "--- Application.internetReachability " + Application.internetReachability + " delayFrames: " + delayFrames + " adViewed: " + adViewed + " adStarted: " + adStarted);}
		//because of the fact that failed fetching starts too fast another time y use system time as well
		if (!pauseStatus)
		{
			if (adStarted)
			{
				AudioListener.pause = true;
			}
			
			backFromPause = true;
			
			if (delayFrames>0 && !adViewed)
			{}
			else
			{
				if (adStarted)
				{
					if (debugMessages)
					{Debug.Log ("VAD*PAUSE************************************************ adViewed start in pause: " + adViewed + " delayFrames: " + delayFrames);}
					delayFrames = 0;
					backFromPause = false;
					
					internalShowAd();
				}
			}
		}
	}	
	
	/// <summary>
	/// First call: hides the quit menu, sets preferences (no Wi-Fi limit, 5000 ms show time and
	/// back-button lock), records the start time and launches the native activity. Second call:
	/// restores the menu, advances actualAd, and either counts the ad or tries the next entry.
	/// </summary>
	void QualatraPlayVideo()
	{
		if (QualatraActive && !adSeen && Application.internetReachability != NetworkReachability.NotReachable)
		{
			
			bool useWIFIOnly = false;
			long timeToShowAd = 5000L;
			long timeBackButtonLocked = 5000L;
			
			if (!adStarted)
			{
				deactivateQuitMenu();
				
				if (debugMessages)
				{Debug.Log ("VAD*qualatra************************************ gestartet");}
								
				AndroidJavaClass jc = new AndroidJavaClass("com.kauf.marketing.Qualatra");
				
				jc.CallStatic("setPreferences", useWIFIOnly, timeToShowAd, timeBackButtonLocked);

				myTime = Time.realtimeSinceStartup;

				adStarted = true;

				jc.CallStatic("startActivity");
			}
			else
			{
				activateQuitMenu();
				adStarted = false;
				actualAd = actualAd+1;

				// timeBackButtonLocked/1000 is integer division of a long, 5000/1000 = 5, so the
				// ad counts only after more than 5 seconds. For example, a start at 100.0 and a
				// finish at 106 counts; a finish at 103 moves on.
				if (myTime+timeBackButtonLocked/1000<Time.realtimeSinceStartup) 
				{
					//got info at least one ad has been seen
					if (debugMessages)
					{Debug.Log ("VAD*qualatra*********************************** adseen TRUE qualatra");}
					
					adSeen=true;
					
					StartCoroutine(adPlayedLog("qualatra"));
				}
				else
				{
					//no adSeen=true; (filter for qualatra no video)
					if (debugMessages)
					{Debug.Log ("VAD*qualatra*********************************** ad gone qualatra myTime + timeBackButtonLocked "+ myTime + " + " + timeBackButtonLocked + " Time.realtimeSinceStartup: " + Time.realtimeSinceStartup);}
					
					internalShowAd();
				}
			}
		}
	}
	
	/// <summary>
	/// Initialises the native YuMe interface with no Wi-Fi limit, a fixed library URL and the
	/// inspector's domain id and query parameters.
	/// </summary>
	void YuMeInit()
	{
		bool useWIFIOnly = false;
        string yumeLibraryUrl = "http://plg1.yumenetworks.com/";
        string yumeDomainId = YuMeDomainId;
        string yumeQSParams = YuMeQsParams;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.kauf.marketing.YuMeInterface"); 
		jc.CallStatic("init",useWIFIOnly,yumeLibraryUrl,yumeDomainId,yumeQSParams);
	}
		
	/// <summary>
	/// The native show time is 15000 ms, but the finish branch counts the ad after only 5 seconds
	/// measured from myTime.
	/// </summary>
	void YuMePlayVideo()
	{		
        long timeToShowAd = 15000L;
		if (YuMeActive && !adSeen && Application.internetReachability != NetworkReachability.NotReachable)
		{
			
				
			if (!adStarted)
			{
				deactivateQuitMenu();
				AndroidJavaClass jc = new AndroidJavaClass("com.kauf.marketing.YuMe");
				jc.CallStatic("setPreferences",timeToShowAd);
				
				myTime = Time.realtimeSinceStartup;

				adStarted = true;
				
				if (debugMessages)
				{Debug.Log ("VAD=YUME======================= just starting YUME");}
				jc.CallStatic("startActivity");
				
			}
			else
			{
				activateQuitMenu();
				adStarted = false;
				actualAd = actualAd+1;

				if (myTime+5f<Time.realtimeSinceStartup)
				{
					//got info at least one ad has been seen
					if (debugMessages)
					{Debug.Log ("VAD=YUME======================= adseen YUME");}
					adSeen=true;
					StartCoroutine(adPlayedLog("yume"));
				}
				else
				{
					if (debugMessages)
					{Debug.Log ("VAD=YUME======================= go out");}
					internalShowAd();
				}
			}
		}
	}

	/// <summary>
	/// adViewed is cleared right before ShowAd, so only callbacks from this ad can make the finish
	/// branch count it; the player comes from a child component.
	/// </summary>
	void ViewsterPlayVideo()
	{
		if (ViewsterActive && !adSeen && Application.internetReachability != NetworkReachability.NotReachable)
		{					
			if (!adStarted)
			{
				deactivateQuitMenu();
				
				ViewsterAdPlayer viewsterInstance;
				
				viewsterInstance = GetComponentInChildren<ViewsterAdPlayer>();
			
				adStarted = true;
				
				delayFrames = 3;
				
				adViewed = false;
				
				viewsterInstance.ShowAd();
				
				if (debugMessages)
				{Debug.Log ("VAD*VIEWSTER*********************************** Viewster started");}
			}
			else
			{
				activateQuitMenu();
				
				adStarted = false;
				
				actualAd = actualAd+1;
				
				if (adViewed)
				{
					if (debugMessages)
					{Debug.Log ("VAD*VIEWSTER*********************************** adseen Viewster");}
					
					adSeen=true;
					
					adViewed = false;
					
					StartCoroutine(adPlayedLog("viewster"));
				}
				else
				{
					if (debugMessages)
					{Debug.Log ("VAD*VIEWSTER*********************************** ad go on Viewster");}
					
					internalShowAd();
				}
			}
		}
	}

	/// <summary>
	/// Builds the store link from myAppBuildID after replacing its store prefixes with myAppName in
	/// the field itself. For example, "samsung.game" with the app name "app" becomes "appgame". It
	/// needs StartLater to have read both values first.
	/// </summary>
	void BrightRollInit()
	{
		if (debugMessages)
		{Debug.Log ("VAD*BR*********************************** preinit BrightRoll");}
 		
		bool useWIFIOnly = false;
		
		int placementId = BrightRollAdId;
		
		int placementIdTablet = BrightRollAdIdTablet;
 
		myAppBuildID = myAppBuildID.Replace("amazon.",myAppName);
		myAppBuildID = myAppBuildID.Replace("amazone.",myAppName);
		myAppBuildID = myAppBuildID.Replace("samsung.",myAppName);
		
       	string appStoreUrl = "market://details?id="+myAppBuildID;
		
		bool enableCommercialAvoidance = false;

        // These are the defaults; at most one enum branch below matches and replaces all three
        // arrays, which go to setPreferences in this order.
        string [] appContentCategories = {"Arts & Entertainment","Style & Fashion","Education","Family & Parenting"};
		string [] dogoContentCategories = {"Pets","Style & Fashion","Fodo & Drink"};
		string [] catContentCategories = {"Cats","Birds","Dogs","Beauty"};
		
		if (BrightRollCategories == BrightRollIntCategories.Entertainment)
		{
			appContentCategories = new string[]{"Arts & Entertainment","Movies","Music","Celebrity Fan/Gossip"};	
			dogoContentCategories = new string[]{"Pets","Style & Fashion"};
			catContentCategories = new string[]{"Cats","Birds","Dogs","Beauty"};
		}
	
		if (BrightRollCategories == BrightRollIntCategories.GunFight)
		{
			appContentCategories = new string[]{"Arts & Entertainment","U.S. Military","Education","Health & Fitness","Paintball","Movies"};	
			dogoContentCategories = new string[]{"U.S. Military","Pets","Style & Fashion","Automotive","Business","Careers","Video & Computer Games","Card Games","Roleplaying Games"};
			catContentCategories = new string[]
			{
				"U.S. Military",
				"Pets",
				"Style & Fashion",
				"Automotive",
				"Business",
				"Careers",
				"Video & Computer Games",
				"Card Games",
				"Roleplaying Games"
			};
		}
		
		if (BrightRollCategories == BrightRollIntCategories.Man)
		{
			appContentCategories = new string[]{"Arts & Entertainment","Health & Fitness","Hobbies & Interests","Society","Sports","Men's Health","Movies"};	
			dogoContentCategories = new string[]{"Society","Style & Fashion","Automotive","Business","Careers","Video & Computer Games","Card Games","Roleplaying Games"};
			catContentCategories = new string[]{"Dogs","Automotive","Business","Careers","Video & Computer Games","Card Games","Roleplaying Games"};
		}
		
		if (BrightRollCategories == BrightRollIntCategories.TalkingKids)
		{
			appContentCategories = new string[]
			{
				"Arts & Entertainment",
				"Education",
				"Family & Parenting",
				"Pets",
				"Style & Fashion",
				"Education",
				"Babies & Toddlers",
				"Daycare/Pre School",
				"Family Internet",
				"Parenting - K-6 Kids",
				"Parenting Teens",
				"Special Needs Kids",
				"Science"
			};	
			dogoContentCategories = new string[]
			{
				"Arts & Entertainment",
				"Education",
				"Family & Parenting",
				"Pets",
				"Style & Fashion",
				"Education",
				"Babies & Toddlers",
				"Daycare/Pre School",
				"Family Internet",
				"Parenting - K-6 Kids",
				"Parenting Teens",
				"Special Needs Kids",
				"Science"
			};
			catContentCategories = new string[]
			{
				"Arts & Entertainment",
				"Education",
				"Family & Parenting",
				"Pets",
				"Style & Fashion",
				"Education",
				"Babies & Toddlers",
				"Daycare/Pre School",
				"Family Internet",
				"Parenting - K-6 Kids",
				"Parenting Teens",
				"Special Needs Kids",
				"Science"
			};
		}
		
		if (BrightRollCategories == BrightRollIntCategories.WomenLifestyle)
		{

			appContentCategories = new string[]{"Arts & Entertainment","Style & Fashion","Travel","Health & Fitness","Movies"};
			dogoContentCategories = new string[]{"Pets","Style & Fashion","Women's Health","Weight Loss"};
			catContentCategories = new string[]{"Cats","Birds","Dogs","Beauty","Jewelry","Fashion","Clothing","Beauty","Accessories","Food & Drink","Careers"};
		}
		
		
		brightRollIntent = new AndroidJavaClass ("com.kauf.marketing.BrightRoll");
		
		// Preferences have to be set before init, and fetchAd preloads an ad so that isAdAvailable
		// can later report true in internalShowAd.
		brightRollIntent.CallStatic("setPreferences", useWIFIOnly,placementId,placementIdTablet,appStoreUrl,enableCommercialAvoidance,appContentCategories,dogoContentCategories,catContentCategories);
		
		brightRollIntent.CallStatic("init");
		
		brightRollIntent.CallStatic("fetchAd");
		
		if (debugMessages)
		{Debug.Log ("VAD*BR*********************************** postinit BrightRoll");}
	}
	
	/// <summary>
	/// Unlike the other networks, it decides in the first call: playAd returning false advances
	/// actualAd and tries the next entry at once, while true logs the play right away. The finish
	/// branch counts the ad if playAd succeeded and logs it a second time.
	/// </summary>
	void BrightRollPlayVideo()
	{
		if (BrightRollActive && !adSeen && Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (debugMessages)
			{Debug.Log ("VAD*BR*********************************** 1  - adStarted" + adStarted);}
			if (!adStarted)
			{
				deactivateQuitMenu();
						
				if (debugMessages)
				{Debug.Log ("VAD*BR*********************************** started BrightRoll");}
					
				myTime = Time.realtimeSinceStartup;
				
				adStarted = true;
				
				//
				// Show the pre-fetched ad, but only if an ad is available.
				// Always check before calling this method!
				//
				if (debugMessages)
				{Debug.Log ("VAD*BR*********************************** playAd BrightRoll");}
				
				brightRollResult = brightRollIntent.CallStatic<bool>("playAd");
				
				if (debugMessages)
				{Debug.Log ("VAD*BR*********************************** already started BrightRoll: " + brightRollResult);}
				
				if (!(brightRollResult))
				{
					if (debugMessages)
					{Debug.Log ("VAD*BR*********************************** 3 next ads  - adStarted" + adStarted);}
						
					adStarted = false;
					actualAd = actualAd+1;
					
					activateQuitMenu();
					
					internalShowAd();
				}
				else
				{
					if (debugMessages)
					{Debug.Log ("VAD*BR*********************************** adseen 1 BrightRoll");}
					
					StartCoroutine(adPlayedLog("brightroll"));
				}
			}
			else
			{
				activateQuitMenu();
				
				adStarted = false;
				
				if (brightRollResult)
				{
					if (debugMessages)
					{Debug.Log ("VAD*BR*********************************** adseen 2 BrightRoll");}
					
					actualAd = actualAd+1;
					adSeen=true;
					StartCoroutine(adPlayedLog("brightroll"));
				}
				else
				{
					if (debugMessages)
					{Debug.Log ("VAD*BR*********************************** 4 next ads  - adStarted" + adStarted);}
						
					internalShowAd();
				}
			}
		}
	}
	
	/// <summary>
	/// adViewed here comes only from AdColonyOnVideoStarted; it is cleared when the request starts
	/// and after a counted ad, so a video that never started makes the finish branch try the next
	/// entry.
	/// </summary>
	void AdColonyPlayVideo()
	{
		if (debugMessages)
		{Debug.Log ("VAD*AdColony*********************************** in function is video available? " + AdColony.IsVideoAvailable(AdColonyZoneId));}
		
		if (AdColonyActive && !adSeen && Application.internetReachability != NetworkReachability.NotReachable)
		{			
			if (!adStarted)
			{
				deactivateQuitMenu();
			
				adStarted = true;
			
				delayFrames = 3;
			
				AdColony.ShowVideoAd();
			
				if (debugMessages)
				{Debug.Log ("VAD*AdColony*********************************** started");}
			}
			else
			{
				activateQuitMenu();
				
				adStarted = false;
			
				actualAd = actualAd+1;
			
				if (adViewed)
				{
					if (debugMessages)
					{Debug.Log ("VAD*AdColony*********************************** adseen");}
					
					adSeen=true;
					
					StartCoroutine(adPlayedLog("adcolony"));
					
					adViewed = false;
				}
				else
				{
					if (debugMessages)
					{Debug.Log ("VAD*AdColony*********************************** ad go on");}
					
					internalShowAd();
				}
			}			
		}
	}

	/// <summary>
	/// Registered as AdColony.OnVideoStarted in StartLater.
	/// </summary>
	void AdColonyOnVideoStarted()
	{
		if (debugMessages)
		{Debug.Log ("VAD*AdColony************************* An AdColony video is starting to play.");}

		adViewed = true;
	}
	
	/// <summary>
	/// The finish branch always counts the ad and does not look at adViewed.
	/// </summary>
	void VunglePlayVideo()
	{
		if (VungleActive && !adSeen && Application.internetReachability != NetworkReachability.NotReachable)
		{			
			if (!adStarted)
			{
				deactivateQuitMenu();
				
				adStarted = true;
				
				delayFrames = 3;
				
				VungleInstance.displayAdvert();
				
				if (debugMessages)
				{Debug.Log ("VAD*Vungle*********************************** started");}
			}
			else
			{
				activateQuitMenu();
				
				adStarted = false;
				
				actualAd = actualAd+1;
				
				if (debugMessages)
				{Debug.Log ("VAD*Vungle*********************************** adseen");}
				
				adSeen=true;
				
				StartCoroutine(adPlayedLog("vungle"));
				
				adViewed = false;
			}			
		}
	}
	
	/// <summary>
	/// Works like the Viewster path, but adViewed comes from the Applifier started and completed
	/// delegates.
	/// </summary>
	void ApplifierPlayVideo()
	{
		if (ApplifierActive && !adSeen && Application.internetReachability != NetworkReachability.NotReachable)
		{			
			if (!adStarted)
			{
				deactivateQuitMenu();
				adStarted = true;
				
				delayFrames = 3;
				
				ApplifierImpactMobile.showImpact();
				if (debugMessages)
				{Debug.Log ("VAD*Applifier*********************************** started");}
			}
			else
			{
				activateQuitMenu();
				adStarted = false;
				
				actualAd = actualAd+1;
				
				if (adViewed)
				{
					if (debugMessages)
					{Debug.Log ("VAD*Applifier*********************************** adseen");}
					
					adSeen=true;
					
					//because usage changes according to the interface
					adViewed = false;
					
					StartCoroutine(adPlayedLog("applifier"));
				}
				else
				{
					if (debugMessages)
					{Debug.Log ("VAD*Applifier*********************************** ad go on");}
					
					internalShowAd();
				}
			}			
		}
	}
	
	/// <summary>
	/// Does not check reachability itself; internalShowAd already did. The finish branch always
	/// counts the ad, clears the ready flag and requests a new interstitial for the next request.
	/// </summary>
	public void AdmobInterstitial()
	{
		if (AdmobActive && !adSeen)
		{
			if (!adStarted)
			{
				deactivateQuitMenu();
				adStarted = true;
				
				delayFrames = 3;
				
				AdMobAndroid.displayInterstital();
				
				if (debugMessages)
				{Debug.Log ("VAD*Admob*********************************** started");}
			}
			else
			{
				activateQuitMenu();
				adStarted = false;
				
				actualAd = actualAd+1;
				adMobInterstitialReady = false;
				AdMobAndroid.requestInterstital( adMobPublisherId );
				
				if (debugMessages)
				{Debug.Log ("VAD*Admob*********************************** adseen");}
				
				adSeen=true;
				
				//because usage changes according to the interface
				adViewed = false;
				
				StartCoroutine(adPlayedLog("admob"));
			}			
		}
	}
	
	/// <summary>
	/// The remaining AdMob handlers are registered in StartLater but change no state.
	/// </summary>
	public void interstitialDismissingScreenEvent()
	{		
	}

	public void interstitialFailedToReceiveAdEvent(string message)
	{
	}
	
	public void interstitialLeavingApplicationEvent()
	{
	}
	
	/// <summary>
	/// Makes the admobinterstitial entry playable in internalShowAd.
	/// </summary>
	public void interstitialReceivedAdEvent()
	{
		adMobInterstitialReady = true;
	}
	
	public void interstitialPresentingScreenEvent()
	{
	}
}
