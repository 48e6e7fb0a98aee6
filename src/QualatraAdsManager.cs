/*
 * Chooses which ad banner to show by fetching a priority list from a server, or falling back to an
 * inspector-set code array, then switching on the matching provider object or a house banner it
 * draws itself. Start finds or creates a persistent globals object and reads the app query and
 * name from it. When online, it starts GetMyAdsPriorityList, which posts the query, waits up to
 * seven seconds, then passes each code to checkAds until one sets stopCheckPriority. nextBanner
 * turns the current provider off and raises flags that Update reads to run the walk again from the
 * entry after activeBanner. Update also switches to the house banner when the device goes offline
 * and back when it returns, and OnGUI draws that banner in the rectangle CreateHouseAdBanner
 * computed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Gets the information of all advertisers from the server and places them according to priority codes.
/// </summary>
public class QualatraAdsManager : MonoBehaviour
{
    /// <summary>
    /// The first GetMyAdsPriorityList call replaces the §§§ marker in this field with the cleaned
    /// app name and stores the result, so later calls reuse that URL.
    /// </summary>
    private string myCheckUrl = "http://§§§.android.adserver.example/android/ad/pread/unity_ad.pl";
    private string myQuery = string.Empty;
    public bool printDebug;
    /// <summary>
    /// Provider now shown, stored as the list code minus one; -1 means none, and nextBanner sets it
    /// back to -1 at the end of a rotation.
    /// </summary>
    private int activeBanner = -1;

    /// <summary>
    /// Indexed by code minus one, as in checkAds' debug log and GetActualActiveBannerName, so the
    /// name for code n sits at index n - 1.
    /// </summary>
    public string[] priorityAdsProviderNameArray;
    /// <summary>
    /// Fallback order, walked only when no server list is held; holds one-based codes like those in
    /// the server reply.
    /// </summary>
    public int[] priorityAdsProviderCodeArray;

    public GameObject GlobalVariables;

    public GameObject InMobiBannerAndroid;
    public GameObject InMobiBannerIOS;
    public GameObject iAdBanner;
    public GameObject adMobBannerAndroid;
    public GameObject adMobBannerIOS;
    public GameObject smattooBanner;
    public GameObject QualatraBanner;

    private string myAppName;
    private string myAppVersion;
    private string requestedAdType;
    private string myBundleIdentifierAndroid;
    private string myBundleIdentifierIphone;
    private string myBundleVersion;
    private int myBundleVersionCode;

    private WWWForm form;
    private WWWForm formRedirect;

    /// <summary>
    /// Raw server reply, kept between calls as name=code pairs joined by '&amp;', so a rotation
    /// reruns the walk without a new request.
    /// </summary>
    private string myAdsPriorityList = string.Empty;
    /// <summary>
    /// Set by nextBanner; while true, the walk considers only codes whose decremented value is
    /// above activeBanner.
    /// </summary>
    private bool showNextBannerInPriorityList;
    private string myProdName;
    private string myAppNativeInfos;
    /// <summary>
    /// Set when checkAds starts a provider and cleared by nextBanner; Update starts a rotation walk
    /// only while it is false.
    /// </summary>
    private bool bannerIsShowing;
    /// <summary>
    /// One-shot request raised by nextBanner and cleared by Update as soon as it starts the walk,
    /// so each nextBanner call leads to at most one walk.
    /// </summary>
    private bool showNextBanner;
    private string postQuery;

    /// <summary>
    /// Level indices on which no banner is shown; Start, Update and OnGUI compare them with
    /// Application.loadedLevel.
    /// </summary>
    public int[] dontShowBannerOnLevel;

    /// <summary>
    /// When true, OnGUI draws the house banner and Update treats the provider banner as replaced.
    /// </summary>
    private bool showHouseAdBanner;
    public Texture2D houseAdBanner;
    public Texture2D backgroundTexture;
    private bool showBannerInThisLevel;
    /// <summary>
    /// Placement flags for the house banner; CreateHouseAdBanner reads them in declaration order.
    /// </summary>
    public bool LeftTop;
    public bool MiddleTop;
    public bool RightTop;
    public bool LeftMiddle;
    public bool Middle;
    public bool RightMiddle;
    public bool LeftBottom;
    public bool MiddleBottom;
    public bool RightBottom;
    /// <summary>
    /// Margins are in house banner texture units and are multiplied by myProportion before they
    /// become screen pixels.
    /// </summary>
    public int marginOverall;
    public int marginLeft;
    public int marginRight;
    public int marginTop;
    public int marginBottom;
    /// <summary>
    /// Banner size in the same units as the margins, scaled by myProportion to get the on-screen
    /// rectangle.
    /// </summary>
    public float houseAdBannerSizeWidth;
    public float houseAdBannerSizeHeight;
    /// <summary>
    /// Scale factor from texture units to screen pixels, computed in CreateHouseAdBanner.
    /// </summary>
    private float myProportion;
    private float adX;
    private float adY;
    /// <summary>
    /// Not assigned in this class, so it keeps its default 0 and the background strip in OnGUI
    /// starts at the left edge.
    /// </summary>
    private float adBackgroundX;
    private float adBackgroundY;
    private float placingx;
    private float placingy;
    private float sWidth;
    private float sHeigth;
    private string myIconUrlAndroid = "http://§§§.android.adserver.example/android/ad/houseads/houseads.pl";
    private Rect rectIcon = new Rect();
    private float rectIconSize;
    private float rectIconX;
    private float rectIconY;
    private string myRedirectURLAndroid = "http://§§§.android.adserver.example/android/ad/appspot/redirect.pl";
    private string myRedirectURL;
    /// <summary>
    /// Set once a provider has started so later list entries are skipped; nextBanner clears it when
    /// stopping providers for cases 0, 1, 2, 4 and 5.
    /// </summary>
    private bool stopCheckPriority;

    public GUIStyle myGuiStyle;

    private bool premiumApp;
    /// <summary>
    /// True once a non-empty server reply is stored; while true, later walks reuse
    /// myAdsPriorityList instead of requesting it again.
    /// </summary>
    private bool listReceived;
    /// <summary>
    /// OnGUI draws the house banner only after CreateHouseAdBanner has computed rectIcon and set
    /// this flag.
    /// </summary>
    private bool createdHouseAdBanner;
    public bool showTestGUIButtons;
    /// <summary>
    /// Counts frames since the last nextBanner call; Update logs its state only while it is zero.
    /// </summary>
    private int myCount;

    /// <summary>
    /// Creates both forms and fills in defaults for the app identity fields that equal
    /// string.Empty, logging a warning for each one.
    /// </summary>
    private void Awake()
    {
        if (printDebug)
        {
            Debug.Log("-------START AdBannerManager------");
        }
        this.form = new WWWForm();
        this.formRedirect = new WWWForm();
        if (this.myBundleIdentifierAndroid == string.Empty)
        {
            Debug.LogWarning("NO myBundleIdentifierAndroid in QualatraAdsManager.cs FOUND!!!! - Setting id to standard id.");
            if (this.myBundleIdentifierAndroid == string.Empty)
            {
                this.myBundleIdentifierAndroid = "com.example.preadplugintest";
            }
        }
        if (this.myAppVersion == string.Empty)
        {
            Debug.LogWarning("NO myAppVersion in QualatraAdsManager.cs FOUND!!!! - Setting id to standard id.");
            this.myAppVersion = "1.0";
        }
        if (this.myBundleVersion == string.Empty)
        {
            Debug.LogWarning("NO myBundleVersion in QualatraAdsManager.cs FOUND!!!! - Setting id to standard id.");
            if (this.myBundleVersion == string.Empty)
            {
                this.myBundleVersion = "1.0";
            }
        }
        if (this.myBundleVersionCode == 0)
        {
            Debug.LogWarning("NO myBundleVersionCode in QualatraAdsManager.cs FOUND!!!! - Setting id to standard id.");
            if (this.myBundleVersionCode == 0)
            {
                this.myBundleVersionCode = 0;
            }
        }
        if (this.myAppName == string.Empty)
        {
            Debug.LogWarning("NO myAppName in QualatraAdsManager.cs FOUND!!!! - Setting id to standard id.");
            if (this.myAppName == string.Empty)
            {
                this.myAppName = "Test";
            }
        }
    }

    private void Start()
    {
        // Keeps the manager alive across level loads, so the chosen banner and rotation state
        // carry over to the next level.
        DontDestroyOnLoad(gameObject);

        sWidth = Screen.width;
        sHeigth = Screen.height;
        placingx = sWidth / 2;
        placingy = sHeigth / 2;

        if (printDebug)
        {
            Debug.Log("-------QualatraAdsManagerStart------");
        }

        // set requested ad type 
        if (Screen.width > Screen.height)
        {
            requestedAdType = "l";
        }
        else
        {
            requestedAdType = "p";
        }

        // add and inizialize global variable instance
        GameObject myGlobals = GameObject.Find("_KC Global Variable - do not destroy");
        // If no object with that name exists, instantiates the GlobalVariables prefab under the
        // same name, so later Find calls, including the one in OnGUI, locate it.
        if (!myGlobals)
        {
            myGlobals = (GameObject)GameObject.Instantiate(GlobalVariables);
            myGlobals.name = "_KC Global Variable - do not destroy";
            DontDestroyOnLoad(myGlobals);
        }

        if (myGlobals)
        {
            premiumApp = myGlobals.GetComponent<GlobalVariables>().premiumApp;
            postQuery = myGlobals.GetComponent<GlobalVariables>().global_app_query;
            myAppName = myGlobals.GetComponent<GlobalVariables>().global_app_name;

            // Fetches only when online and no list is held. In the other branch, the house banner
            // appears only when the device is offline and the level allows banners.
            if (Application.internetReachability != NetworkReachability.NotReachable && !listReceived && !showHouseAdBanner)
            {
                showHouseAdBanner = false;
                StartCoroutine(GetMyAdsPriorityList());
            }
            else
            {
                showBannerInThisLevel = true;
                foreach (int t in dontShowBannerOnLevel)
                {
                    if (t == Application.loadedLevel)
                    {
                        showBannerInThisLevel = false;
                    }
                }
                // The VideoAd and PrePostAd scenes are excluded by name, in addition to the
                // dontShowBannerOnLevel indices.
                if (Application.loadedLevelName != "VideoAd" && Application.loadedLevelName != "PrePostAd" && (showBannerInThisLevel && (Application.internetReachability == NetworkReachability.NotReachable)))
                {
                    showHouseAdBanner = true;
                    CreateHouseAdBanner();
                }
            }
        }
    }

    /// <summary>
    /// Gets the provider order and starts the first provider that qualifies. A request is sent only
    /// when listReceived is false; otherwise the stored reply is walked again. If no list is held
    /// after that, it walks priorityAdsProviderCodeArray instead.
    /// </summary>
    private IEnumerator GetMyAdsPriorityList()
    {
        if (printDebug)
        {
            Debug.Log("---GetMyAdsPriorityList() ---> !showNextBannerInPriorityList=>" + showNextBannerInPriorityList + " // listReceived=>" + listReceived);
        }

        if (!listReceived)
        {
            if (printDebug)
            {
                Debug.Log("------listReceived false------");
            }
            // Lowercases the name and strips every non-letter, so an app name of "My App 2"
            // becomes "myapp" before it goes into the URL.
            myAppName = myAppName.ToLower();
            myAppName = Regex.Replace(myAppName, "[^a-z]+", string.Empty);
            myCheckUrl = myCheckUrl.Replace("§§§", myAppName);

            // postQuery is read as key=value pairs joined by '&'; for "a=1&b=2" the form gets
            // fields a=1 and b=2. A piece with an empty key, such as the empty one after a
            // trailing '&', is skipped.
            string[] postArray = postQuery.Split("&"[0]);
            // A fresh form on each request, so fields from an earlier call are not posted twice.
            this.form = new WWWForm();
            foreach (string parameter in postArray)
            {
                string[] parameterSplit = parameter.Split("="[0]);
                if (!(parameterSplit[0] == string.Empty))
                {
                    this.form.AddField(parameterSplit[0], parameterSplit[1]);
                }
            }

            this.listReceived = false;
            if (printDebug)
            {
                Debug.Log("myCheckUrl ===> " + myCheckUrl);
            }

            HTTP.Request myAdsPriorityListResult = new HTTP.Request(myCheckUrl, this.form);
            myAdsPriorityListResult.Send();

            // Yields one frame at a time until the request reports done or 7 seconds of real time
            // pass. The second clause of the condition can hold only when the first already does,
            // so 7 seconds is the effective limit.
            float myWaitTime = Time.realtimeSinceStartup;
            while ((!myAdsPriorityListResult.isDone && myWaitTime + 7f > Time.realtimeSinceStartup) || (myAdsPriorityListResult.state != HTTP.RequestState.Done && myWaitTime + 2f > Time.realtimeSinceStartup && !myAdsPriorityListResult.isDone && myWaitTime + 7f > Time.realtimeSinceStartup))
            {
                yield return new WaitForEndOfFrame();
            }

            // A reply counts as failed when an exception was recorded, the wait ran out, or the
            // body contains "html" or "Not Found". Failure leaves listReceived false, so the
            // fallback array is walked further down in this same call.
            if ((myAdsPriorityListResult.exception != null) || !myAdsPriorityListResult.isDone || myAdsPriorityListResult.response.Text.Contains("html") || myAdsPriorityListResult.response.Text.Contains("Not Found"))
            {
                if (printDebug)
                {
                    Debug.Log("xxxxxxxxxxxxxx Connection Problem! Load Level => " + myAdsPriorityListResult.response.Text);
                }

                this.listReceived = false;
            }
            else
            {
                if (printDebug)
                {
                    Debug.Log("Connection is OK!!!!!!! => " + myAdsPriorityListResult.response.Text);
                }

                // Only a non-empty body is stored and marks the list as received.
                if (myAdsPriorityListResult.response.Text != string.Empty && myAdsPriorityListResult.response.Text != null)
                {
                    if (printDebug)
                    {
                        Debug.Log("APPLIST==>> " + myAdsPriorityListResult.response.Text);
                    }

                    myAdsPriorityList = myAdsPriorityListResult.response.Text;
                    this.listReceived = true;
                }
                else
                {
                    if (printDebug)
                    {
                        Debug.Log("!!! Connection OK but wrong answer! Check the Result!");
                    }

                    this.listReceived = false;
                }
            }
        }

        if (listReceived)
        {
            if (printDebug)
            {
                Debug.Log("------list received true------");
            }
            // Only the code after '=' is used. For "admob=1&qualatra=2" on a first walk, code 1
            // starts AdMob in checkAds and sets stopCheckPriority, so code 2 is skipped.
            string[] tempArray = myAdsPriorityList.Split("&"[0]);

            foreach (string parameter in tempArray)
            {
                string[] parameterSplit = parameter.Split("="[0]);
                if (printDebug)
                {
                    Debug.Log(parameterSplit[0] + "=" + parameterSplit[1]);
                }
                if ((!(parameterSplit[0] == string.Empty)) && (!stopCheckPriority))
                {
                    if (printDebug)
                    {
                        Debug.Log("priority---->>>>> " + parameterSplit[1]);
                    }
                    // When rotating, only providers after activeBanner qualify. activeBanner
                    // holds the decremented value, so the code is decremented to compare.
                    if (showNextBannerInPriorityList)
                    {
                        // Example: after AdMob, activeBanner is 0, so code 1 gives 0 > 0 and is
                        // skipped, while code 2 gives 1 > 0 and is tried.
                        if (Convert.ToInt32(parameterSplit[1]) - 1 > activeBanner)
                        {
                            checkAds(Convert.ToInt32(parameterSplit[1]));
                        }
                    }
                    else
                    {
                        checkAds(Convert.ToInt32(parameterSplit[1]));
                    }
                }
            }
        }

        // Also reached after a failed fetch in this same call, because listReceived is still
        // false.
        if (!listReceived)
        {
            if (printDebug)
            {
                Debug.Log("------lstReceived false. some connection problems------");
            }
            if (printDebug)
            {
                Debug.Log("-" + priorityAdsProviderCodeArray.Length);
            }
            // i mirrors the foreach position, so each GetValue(i) reads the same element as
            // providerCode.
            int i = 0;
            foreach (int providerCode in priorityAdsProviderCodeArray)
            {
                // As in the server list, the first provider started ends the walk.
                if (stopCheckPriority) break;
                if (printDebug)
                {
                    Debug.Log("i=" + i + ")" + priorityAdsProviderCodeArray.GetValue(i));
                }
                if (showNextBannerInPriorityList)
                {
                    if (Convert.ToInt32(priorityAdsProviderCodeArray.GetValue(i)) - 1 > activeBanner)
                    {
                        checkAds(Convert.ToInt32(priorityAdsProviderCodeArray.GetValue(i)));
                    }
                }
                else
                {
                    checkAds(Convert.ToInt32(priorityAdsProviderCodeArray.GetValue(i)));
                }
                i++;
            }
        }
        // Overrides the true value that checkAds sets for codes 3 to 6, so after every walk the
        // house banner is off until Update or nextBanner raises it again.
        showHouseAdBanner = false;
    }

    /// <summary>
    /// Takes a one-based code and decrements it before the switch, so code 1 is AdMob and code 2 is
    /// the Qualatra banner. Cases 3 and 5 do not set stopCheckPriority, so the caller's loop keeps
    /// trying later entries.
    /// </summary>
    private void checkAds(int selectedAdsProvider)
    {
        if (printDebug)
        {
            // Indexes the name array by code minus one, so when printDebug is on it needs an entry
            // for every code the list can contain.
            Debug.Log("Start Ads from: " + priorityAdsProviderNameArray[selectedAdsProvider - 1]);
        }
        if (printDebug)
        {
            Debug.Log("selected: " + (selectedAdsProvider - 1));
        }
        selectedAdsProvider--;

        switch (selectedAdsProvider)
        {
            // Code 2 starts the Qualatra banner without checking stopCheckPriority, unlike case 0.
            // Both callers already skip entries once that flag is set.
            case 1:
                this.SetActualActiveBanner(selectedAdsProvider);
                if (printDebug)
                {
                    Debug.Log("Start Qualatra");
                }
                this.QualatraBanner.SetActive(true);
                // nextBanner later clears this flag and bannerShowed, and deactivates the object.
                this.QualatraBanner.GetComponent<QualatraBanner>().bannerActive = true;
                this.stopCheckPriority = true;
                this.bannerIsShowing = true;
                this.showHouseAdBanner = false;
                if (printDebug)
                {
                    Debug.Log("bannerShowed in kcbanner = " + QualatraBanner.GetComponent<QualatraBanner>().bannerShowed);
                }
                break;
            case 0:
                if (printDebug)
                {
                    Debug.Log("Start AdMob");
                }
                if (!stopCheckPriority)
                {
                    if (printDebug)
                    {
                        Debug.Log("--------------");
                    }
                    SetActualActiveBanner(selectedAdsProvider);
                    adMobBannerAndroid.SetActive(true);
                    adMobBannerAndroid.GetComponent<QualatraAdMobAndroidAdapter>().bannerActive = true;
                    stopCheckPriority = true;
                    bannerIsShowing = true;
                    showHouseAdBanner = false;
                }
                break;
            // Code 5 has no banner object here. It records the provider, ends the walk and raises
            // showHouseAdBanner, which GetMyAdsPriorityList clears again when it finishes.
            case 4:
                if (printDebug)
                {
                    Debug.Log("Start iAd");
                }
                stopCheckPriority = true;
                showHouseAdBanner = true;
                SetActualActiveBanner(selectedAdsProvider);
                bannerIsShowing = true;
                break;
            // Code 3 is handled like code 5: activeBanner is recorded and the walk ends, but no
            // banner object is switched on.
            case 2:
                if (printDebug)
                {
                    Debug.Log("Start inmobi");
                }
                stopCheckPriority = true;
                showHouseAdBanner = true;
                SetActualActiveBanner(selectedAdsProvider);
                bannerIsShowing = true;
                break;
            // Records the provider and requests the house banner without ending the walk, so a
            // later qualifying entry overwrites activeBanner.
            case 3:
                SetActualActiveBanner(selectedAdsProvider);
                showHouseAdBanner = true;
                if (printDebug)
                {
                    Debug.Log("Start smaato");
                }
                break;
            // Does not call SetActualActiveBanner, so GetActualActiveBanner still reports the
            // previous provider.
            case 5:
                showHouseAdBanner = true;
                if (printDebug)
                {
                    Debug.Log("Start Ads Provider 5!");
                }
                break;
        }
    }

    /// <summary>
    /// Runs every frame. It refreshes the level check, starts a rotation walk after nextBanner, and
    /// switches between the provider banner and the house banner as reachability changes.
    /// </summary>
    private void Update()
    {
        // myCount is zero only on the first frame and after each nextBanner call, so this logs
        // once per rotation.
        if (myCount == 0 && printDebug)
        {
            Debug.Log("GetActualActiveBanner()=>" + GetActualActiveBanner() + " // !bannerIsShowing=>" + bannerIsShowing + " // showNextBannerInPriorityList=>" + showNextBannerInPriorityList + " // showNextBanner=>" + showNextBanner + " // !premiumApp=>" + premiumApp);
        }

        myCount++;

        // Rounds real time to whole seconds and refreshes showBannerInThisLevel only on even
        // values, roughly every other second. OnGUI recomputes it on every GUI event.
        if ((Mathf.RoundToInt(Time.realtimeSinceStartup) % 2) == 0)
        {
            showBannerInThisLevel = true;
            foreach (int t in dontShowBannerOnLevel)
            {
                if (t == Application.loadedLevel)
                {
                    showBannerInThisLevel = false;
                }
            }
        }
        // A rotation fetch requires no banner showing now, a pending nextBanner request, a
        // non-premium app and no house banner.
        if (!bannerIsShowing && showNextBannerInPriorityList && showNextBanner && !premiumApp && !showHouseAdBanner)
        {
            if (printDebug)
            {
                Debug.Log("showBannerInThisLevel=====" + showBannerInThisLevel);
            }
            // The ad scenes block the walk even when the level list allows banners.
            if (Application.loadedLevelName == "VideoAd" || Application.loadedLevelName == "PrePostAd")
            {
                if (printDebug)
                {
                    Debug.Log("---t0");
                }
                showBannerInThisLevel = false;
                if (showNextBanner)
                {
                    showBannerInThisLevel = false;
                }
            }
            if (showNextBanner && showBannerInThisLevel)
            {
                if (printDebug)
                {
                    Debug.Log("---t2");
                }
                // showNextBanner is cleared right after the coroutine starts, so later frames do
                // not start a second walk while the first is still waiting on its request.
                showHouseAdBanner = false;
                StartCoroutine(GetMyAdsPriorityList());
                showNextBanner = false;
                showBannerInThisLevel = true;
            }
        }
        else if (showHouseAdBanner && !premiumApp)
        {
            showHouseAdBanner = true;
        }
        // When the device goes offline with no house banner shown, this branch raises the house
        // banner, stops the current provider through nextBanner and computes the banner rectangle.
        // nextBanner also raises the rotation flags, but the rotation branch above needs
        // showHouseAdBanner false, so no walk starts while the house banner is up.
        if (Application.internetReachability == NetworkReachability.NotReachable && !showHouseAdBanner && showBannerInThisLevel && !premiumApp)
        {
            showHouseAdBanner = true;
            nextBanner();
            CreateHouseAdBanner();
        }
        // When the device is back online with the house banner up, this hides it. It then fetches
        // the list if none is held, or else calls nextBanner so that a walk starts on a later
        // frame.
        if (Application.internetReachability != NetworkReachability.NotReachable && showHouseAdBanner && showBannerInThisLevel && !premiumApp)
        {
            showHouseAdBanner = false;
            if (!listReceived)
            {
                StartCoroutine(GetMyAdsPriorityList());
            }
            else
            {
                nextBanner();
            }
        }
    }

    /// <summary>
    /// Stops the provider recorded in activeBanner and clears the flags that ended the last walk.
    /// It then asks Update to run the walk again from the next provider. The test button in OnGUI
    /// also calls it.
    /// </summary>
    public void nextBanner()
    {
        int bnr = GetActualActiveBanner();
        if (printDebug)
        {
            Debug.Log("nextBanner() - actual bannerNr=" + bnr);
        }
        switch (GetActualActiveBanner())
        {
            case 0:
                // admob
                adMobBannerAndroid.GetComponent<QualatraAdMobAndroidAdapter>().bannerActive = false;
                // Only the adapter's bannerActive flag is cleared; the AdMob object itself stays
                // active.
                stopCheckPriority = false;
                bannerIsShowing = false;
                if (printDebug)
                {
                    Debug.Log("-------------Stop AdMob banner--------------");
                }
                break;
            case 1:
                // KC
                this.QualatraBanner.GetComponent<QualatraBanner>().bannerActive = false;
                this.QualatraBanner.GetComponent<QualatraBanner>().bannerShowed = false;
                this.QualatraBanner.SetActive(false);
                if (printDebug)
                {
                    Debug.Log("Active Self: " + QualatraBanner.activeSelf);
                }
                if (printDebug)
                {
                    Debug.Log("Active in Hierarchy" + QualatraBanner.activeInHierarchy);
                }
                stopCheckPriority = false;
                bannerIsShowing = false;
                if (printDebug)
                {
                    Debug.Log("Stop Qualatra banner");
                }
                break;
            case 2:
                // Cases 2, 4 and 5 had no banner object to stop, so they only raise
                // showHouseAdBanner and reopen the walk.
                showHouseAdBanner = true;
                stopCheckPriority = false;
                bannerIsShowing = false;
                if (printDebug)
                {
                    Debug.Log("Stop inMobi banner");
                }
                break;
            // Leaves stopCheckPriority and bannerIsShowing unchanged; checkAds does not set them
            // for this provider.
            case 3:
                //smaato
                break;
            case 4:
                showHouseAdBanner = true;
                stopCheckPriority = false;
                bannerIsShowing = false;
                break;
            case 5:
                showHouseAdBanner = true;
                stopCheckPriority = false;
                bannerIsShowing = false;
                break;
        }

        // Compares the stored value with the last index of the fallback array to detect the end of
        // the rotation, which then starts over from the first provider.
        if (GetActualActiveBanner() == (priorityAdsProviderCodeArray.Length - 1))
        {
            activeBanner = -1;
        }
        // These two flags, together with bannerIsShowing being false, let the rotation branch in
        // Update fire. Resetting myCount re-enables its one-time log.
        showNextBanner = true;
        showNextBannerInPriorityList = true;
        myCount = 0;
    }

    /// <summary>
    /// Computes the house banner rectangle in screen pixels from the texture size, the placement
    /// flag and the margins, then marks it ready for OnGUI.
    /// </summary>
    private void CreateHouseAdBanner()
    {
        if (printDebug)
        {
            Debug.Log("CreateHouseAdBanner()---houseAdBanner.height=" + houseAdBanner.height + " / houseAdBanner.width=" + houseAdBanner.width);
        }

        sWidth = Screen.width;
        sHeigth = Screen.height;
        placingx = sWidth / 2;
        placingy = sHeigth / 2;
        // The scale factor is the smaller of screen height over texture height and screen width
        // over texture width, with the texture sides swapped in landscape. For a 1280x720 screen
        // and a 480x80 texture: h = 720/480 = 1.5 and w = 1280/80 = 16, so myProportion is 1.5.
        float h = (float)Screen.height / (float)houseAdBanner.height;
        float w = (float)Screen.width / (float)houseAdBanner.width;
        if (Screen.height < Screen.width)
        {
            h = (float)Screen.height / (float)houseAdBanner.width;
            w = (float)Screen.width / (float)houseAdBanner.height;
        }
        if (h < w)
        {
            myProportion = h;
        }
        else
        {
            myProportion = w;
        }

        // The placement flags are checked in sequence, so if several are set the last true one
        // wins.
        if (LeftTop)
        {
            adX = (marginOverall + marginLeft) * myProportion;
            adY = (marginOverall + marginTop) * myProportion;
            adBackgroundY = adY;
        }
        if (MiddleTop)
        {
            adX = placingx - ((houseAdBannerSizeWidth / 2) * myProportion);
            adY = (marginOverall + marginTop) * myProportion;
            adBackgroundY = adY;
        }
        if (RightTop)
        {
            // Right-aligned cases subtract the scaled width plus the right margins from the screen
            // width, so the banner's right edge sits that margin inside the screen.
            adX = sWidth - ((houseAdBannerSizeWidth + marginOverall + marginRight) * myProportion);
            adY = (marginOverall + marginTop) * myProportion;
            adBackgroundY = adY;
        }
        if (LeftMiddle)
        {
            adX = (marginOverall + marginLeft) * myProportion;
            adY = placingy - ((houseAdBannerSizeHeight / 2) * myProportion);
            adBackgroundY = adY;
        }
        if (Middle)
        {
            adX = placingx - ((houseAdBannerSizeWidth / 2) * myProportion);
            adY = placingy - ((houseAdBannerSizeHeight / 2) * myProportion);
            adBackgroundY = adY;
        }
        if (RightMiddle)
        {
            adX = (sWidth) - ((houseAdBannerSizeWidth + marginOverall + marginRight) * myProportion);
            adY = placingy - ((houseAdBannerSizeHeight / 2) * myProportion);
            adBackgroundY = adY;
        }
        if (LeftBottom)
        {
            adX = (marginOverall + marginLeft) * myProportion;
            adY = sHeigth - ((houseAdBannerSizeHeight + marginOverall + marginBottom) * myProportion);
            adBackgroundY = adY;
        }
        if (MiddleBottom)
        {
            // With size 320x50, no margins and the numbers above: adX = 640 - 160*1.5 = 400 and
            // adY = 720 - 50*1.5 = 645.
            adX = placingx - ((houseAdBannerSizeWidth / 2) * myProportion);
            adY = sHeigth - ((houseAdBannerSizeHeight + marginOverall + marginBottom) * myProportion);
            adBackgroundY = adY;
        }
        if (RightBottom)
        {
            adX = (sWidth) - ((houseAdBannerSizeWidth + marginOverall + marginRight) * myProportion);
            adY = sHeigth - ((houseAdBannerSizeHeight + marginOverall + marginBottom) * myProportion);
            adBackgroundY = adY;
        }

        // Both sides use the same factor, so the configured aspect ratio is kept; with the example
        // values the rectangle is (400, 645, 480, 75).
        rectIcon = new Rect((adX), (adY), houseAdBannerSizeWidth * myProportion, houseAdBannerSizeHeight * myProportion);
        rectIconSize = rectIcon.width;
        rectIconX = rectIcon.x;
        rectIconY = rectIcon.y;

        createdHouseAdBanner = true;
        // The coroutine only waits until the end of one frame.
        StartCoroutine(waitBannerStarted());
    }

    /// <summary>
    /// Draws the optional test button. When the house banner is active, allowed in this level and
    /// computed, it also draws a black full-width strip and the banner texture on top, and both
    /// open the same market link.
    /// </summary>
    private void OnGUI()
    {
        // A very low depth draws this GUI in front of GUI from scripts with higher depth values.
        GUI.depth = -1100000;
        if (showTestGUIButtons)
        {
            if (GUI.Button(new Rect(0, 260, Screen.width / 4, 50), "Show Next Banner"))
            {
                Debug.Log("Show Next Banner");
                nextBanner();
            }
        }

        showBannerInThisLevel = true;
        foreach (int t in dontShowBannerOnLevel)
        {
            if (t == Application.loadedLevel)
            {
                showBannerInThisLevel = false;
            }
        }
        if (showHouseAdBanner && showBannerInThisLevel && createdHouseAdBanner)
        {
            Matrix4x4 oldMatrix = GUI.matrix;

            myGuiStyle.normal.background = houseAdBanner;

            // GUI.color tints the controls drawn after it, so it is black for the strip and then
            // set back to white so the texture draws in its own colours.
            GUI.color = new Color(0, 0, 0, 1f);
            // The strip starts 2 pixels above the banner and is 4 pixels taller, leaving a 2-pixel
            // black border above and below it across the whole screen width.
            if (GUI.Button(new Rect((adBackgroundX), (adBackgroundY - 2), Screen.width, rectIcon.height + 4), string.Empty))
            {
                string myRedirectURL = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_app_query;
                Application.OpenURL("market://details?id=com.example.gingerbreadrun");
            }

            GUI.color = new Color(1, 1, 1, 1f);
            if (GUI.Button(rectIcon, string.Empty, myGuiStyle))
            {
                Application.OpenURL("market://details?id=com.example.gingerbreadrun");
            }

            GUI.matrix = oldMatrix;
        }
    }

    private IEnumerator waitBannerStarted()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Returns the stored value unchanged: the list code minus one, or -1 when no provider is
    /// recorded.
    /// </summary>
    public int GetActualActiveBanner()
    {
        return this.activeBanner;
    }

    /// <summary>
    /// Negative values are ignored, so this cannot store -1; only nextBanner's rotation end resets
    /// it. Returns the value now stored.
    /// </summary>
    public int SetActualActiveBanner(int bannerNr)
    {
        if (bannerNr >= 0)
        {
            this.activeBanner = bannerNr;
        }
        return this.activeBanner;
    }

    /// <summary>
    /// Returns the provider name for activeBanner, or an empty string when none is recorded.
    /// </summary>
    public string GetActualActiveBannerName()
    {
        string temp = string.Empty;

        if (this.activeBanner >= 0)
        {
            // Reads the name by the stored, already decremented value.
            temp = priorityAdsProviderNameArray[this.activeBanner].ToString();
        }

        return temp;
    }
}
