/*
 * Runs the ad components in scenes built by the host, with a local HTTP server on a temp folder
 * answering every request the game makes through the process-wide proxy. AdWeb owns that server
 * and the proxy swap, and its Until runs host frames in real time so downloads on other threads
 * can land between them. The static builders set up the global variables, adapter, banner, manager
 * and video player that each check needs. Each check then steps frames, flips reachability or taps
 * screen points, and looks at what was drawn, opened, asked of the server and thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// The web stand-in on a temp folder holding the files a test needs, reached as the clients' proxy.
sealed class AdWeb : IDisposable
{
	/// <summary>
	/// Request paths relative to the server root, with no leading slash: the constructor joins them
	/// to its folder as file names, and Asked puts back the slash that a recorded Request.Path
	/// starts with.
	/// </summary>
	public const string List = "android/ad/pread/unity_ad.pl", HouseAd = "android/ad/houseads/houseads.pl", Redirect = "android/ad/appspot/redirect.pl",
		AppSpot = "android/ad/appspot/appspot.pl", VideoOrder = "android/ad/videoad/videoad_unity_android.pl", PlayLog = "android/ad/videoad/adnw_unity.pl";
	public readonly StandIns.WebServer Server;
	/// <summary>
	/// HttpClient.DefaultProxy is process-wide, so the value found when this object is made is kept
	/// here and put back by Dispose; skipping Dispose leaves later clients sent to a stopped
	/// server.
	/// </summary>
	readonly IWebProxy m_proxy = HttpClient.DefaultProxy;

	/// <summary>
	/// files comes in pairs: a relative path, then either a byte array written as it is or a string
	/// written as text, so new AdWeb(List, "admob=1&amp;qualatra=2") makes one text file; an odd
	/// count reads past the end and throws IndexOutOfRangeException.
	/// </summary>
	public AdWeb(params object[] files)
	{
		// Each server gets its own folder, named by a fresh GUID in its 32-digit form, under
		// Stage.Folder or under the system temp folder when that is null.
		string root = System.IO.Path.Combine(Stage.Folder ?? System.IO.Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(root);
		for (int i = 0; i < files.Length; i += 2)
		{
			string path = System.IO.Path.Combine(root, (string)files[i]);
			// Makes the folders the path names, e.g. android/ad/pread for List, before the file is
			// written.
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
			if (files[i + 1] is byte[] bytes) File.WriteAllBytes(path, bytes); else File.WriteAllText(path, (string)files[i + 1]);
		}
		// With no port given the server listens on one the system picks, so servers made one after
		// another don't collide.
		Server = new StandIns.WebServer(root);
		// Set only once the server listens; WWW makes a new HttpClient for each request, so every
		// request made from here on goes to this server, whatever host its address names.
		HttpClient.DefaultProxy = new WebProxy(Server.ProxyAddress);
	}

	/// <summary>
	/// Matches the path alone, so a request whose query differs, such as redirect.pl?houseads.pl,
	/// still counts under Redirect; the array is a snapshot of what had arrived by then.
	/// </summary>
	public StandIns.WebServer.Request[] Asked(string path) { return Server.Requests.Where(r => r.Path == "/" + path).ToArray(); }
	public void Dispose() { HttpClient.DefaultProxy = m_proxy; Server.Dispose(); }

	/// <summary>
	/// PNG bytes of a new texture of that size; they are served under .pl paths, which the server
	/// marks text/plain, a header WWW does not read.
	/// </summary>
	public static byte[] Png(int width, int height) { return new Texture2D(width, height).EncodeToPNG(); }

	// Frames in real time, as a device runs them, until done or the seconds are up.
	public static void Until(Func<bool> done, float seconds = 8f)
	{
		// Runs host frames with 3 ms sleeps between them so downloads on other threads can finish;
		// on timeout it just returns, leaving the asserts after it to fail, and with a done that
		// is always false it is a plain wait in real time, as in Until(() => false, 0.5f).
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds) { Host.Frame(); System.Threading.Thread.Sleep(3); }
	}
}

// Stands for a script that asks for a video ad and waits for QualatraVideoAdFinished.
public class VideoAdCaller : MonoBehaviour
{
	/// <summary>
	/// Each answer adds a word and a space, so one string check covers both which answers came and
	/// their order, e.g. "pause seen resume ".
	/// </summary>
	public string log = "";
	void QualatraVideoAdFinished(bool seen) { log += seen ? "seen " : "unseen "; }
	void OnApplicationPause(bool paused) { log += paused ? "pause " : "resume "; }
}

public class AdTests
{
	/// <summary>
	/// The app query set here is what later checks look for in request bodies, such as app_id=7;
	/// DontDestroyOnLoad keeps the object across the levels a check loads.
	/// </summary>
	static GlobalVariables Globals(bool premium = false)
	{
		var globals = Stage.Add<GlobalVariables>("_KC Global Variable - do not destroy");
		globals.global_app_name = "punchmyboss";
		globals.global_app_query = "app_id=7&lang=de";
		globals.premiumApp = premium;
		UnityEngine.Object.DontDestroyOnLoad(globals.gameObject);
		return globals;
	}

	/// <summary>
	/// excluded lists level numbers where the banner is expected to stay hidden; active starts the
	/// adapter with its banner on.
	/// </summary>
	static QualatraAdMobAndroidAdapter Adapter(int[] excluded, bool active = false)
	{
		var admob = Stage.Add<QualatraAdMobAndroidAdapter>("AdMobBanner Android");
		admob.adMobPublisherId = "pub-main";
		admob.dontShowBannerOnLevel = excluded;
		admob.bannerActive = active;
		return admob;
	}

	/// <summary>
	/// A 320x50 icon placed middle bottom: on the 800x480 screen used here it scales by 1.5 to the
	/// rect (160, 405, 480, 75) the checks look for. With objectActive false the object waits for
	/// the manager to switch it on.
	/// </summary>
	static QualatraBanner Banner(bool objectActive, int[] excluded)
	{
		var banner = Stage.Add<QualatraBanner>("QualatraBanner");
		banner.dontShowBannerOnLevel = excluded;
		banner.myGuiStyle = new GUIStyle();
		banner.iconSizeWidth = 320;
		banner.iconSizeHeight = 50;
		banner.MiddleBottom = true;
		banner.gameObject.SetActive(objectActive);
		return banner;
	}

	/// <summary>
	/// The manager gets its own adapter with no excluded level and an inactive house banner object,
	/// so checks reach the adapter through adMobBannerAndroid rather than by search. Its house
	/// banner texture is 320x50 too, giving the same drawn rect (160, 405, 480, 75).
	/// </summary>
	static QualatraAdsManager Manager(int[] codes, int[] excluded, bool testButtons = false)
	{
		var ads = Stage.Add<QualatraAdsManager>("QualatraAdsManager");
		ads.priorityAdsProviderNameArray = new[] { "admob", "qualatra", "inmobi", "smaato", "iad", "other" };
		ads.priorityAdsProviderCodeArray = codes;
		ads.dontShowBannerOnLevel = excluded;
		ads.adMobBannerAndroid = Adapter(new int[0]).gameObject;
		ads.QualatraBanner = Banner(false, new int[0]).gameObject;
		ads.houseAdBanner = new Texture2D(320, 50);
		ads.houseAdBannerSizeWidth = 320;
		ads.houseAdBannerSizeHeight = 50;
		ads.MiddleBottom = true;
		ads.myGuiStyle = new GUIStyle();
		ads.showTestGUIButtons = testButtons;
		return ads;
	}

	/// <summary>
	/// Offline maps to NotReachable and online to a local-network connection; checks flip it
	/// between runs of frames.
	/// </summary>
	static void Offline(bool offline) { Host.Reachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }

	[Fact]
	public void MediationStartsTheListedProviderAndTheHouseBannerOffline()
	{
		using (var web = new AdWeb(AdWeb.List, "admob=1&qualatra=2"))
		{
			QualatraAdsManager ads = null;
			// AdMobAndroid.banner is static and outlives a single check, so it is cleared first;
			// otherwise the later assert could see a banner left by an earlier one.
			AdMobAndroid.banner = null;
			// ads is set inside the setup action that Stage.Load runs, so it is read only after
			// Load returns.
			Stage.Load("WrakMaster", () => { Globals(); ads = Manager(new[] { 2, 1 }, new int[0]); });
			var admob = ads.adMobBannerAndroid.GetComponent<QualatraAdMobAndroidAdapter>();
			// Up to 8 seconds of real time for the list download and the start of the first
			// provider, then one more frame before the checks.
			AdWeb.Until(() => admob.bannerActive);
			Host.Frame();
			Assert.Equal(0, ads.GetActualActiveBanner());
			Assert.False(ads.QualatraBanner.activeSelf);
			Assert.Equal(AdMobAndroidAd.phone320x50, AdMobAndroid.banner);
			Assert.False(AdMobAndroid.bannerHidden);

			Offline(true);
			Host.Frames(2);
			Assert.True(AdMobAndroid.bannerHidden);
			// 320x50 on 800x480 in landscape scales by 480/320 = 1.5, at the bottom middle.
			Assert.Contains(Host.GuiDrawn, d => d.rect == new Rect(160, 405, 480, 75));
			// Host.Click counts y up from the bottom: (400, 40) is GUI point (400, 440), inside
			// the house banner drawn at y 405..480.
			Host.Click(400, 40);
			Host.Frame();
			Assert.Equal("market://details?id=com.example.gingerbreadrun", Host.OpenedUrls.Last());

			// Back online the rotation goes on to the provider after AdMob.
			Offline(false);
			Host.Frames(3);
			Assert.DoesNotContain(Host.GuiDrawn, d => d.rect == new Rect(160, 405, 480, 75));
			Assert.True(ads.QualatraBanner.activeSelf);
			Assert.False(admob.bannerActive);
			// The list was fetched once; reconnecting moves the rotation on without asking for it
			// again.
			Assert.Single(web.Asked(AdWeb.List));

			// Past the last provider the rotation starts over at the first one in the list.
			Offline(true);
			Host.Frames(2);
			Assert.False(ads.QualatraBanner.activeSelf);
			Offline(false);
			Host.Frames(3);
			Assert.True(admob.bannerActive);
			Assert.False(ads.QualatraBanner.activeSelf);
			Assert.Equal(0, ads.GetActualActiveBanner());
			Assert.Empty(Host.Exceptions);
		}
	}

	[Fact]
	public void StartedOfflineTheHouseBannerShowsOnlineTheFallbackListStartsOneProviderAndRotationMovesOn()
	{
		// No files: every path gets the server's 404 HTML page, so the list download returns HTML
		// rather than provider codes.
		using (var web = new AdWeb())
		{
			QualatraAdsManager ads = null;
			// Test buttons on, so the "Show Next Banner" button can be tapped below.
			Stage.Load("WrakMaster", () => { Globals(); ads = Manager(new[] { 1, 2 }, new int[0], true); });
			var admob = ads.adMobBannerAndroid.GetComponent<QualatraAdMobAndroidAdapter>();
			Offline(true);
			Host.Frames(2);
			Assert.Contains(Host.GuiDrawn, d => d.rect == new Rect(160, 405, 480, 75));

			// Online the list is asked (an HTML answer): of the fallback list only the first provider starts.
			Offline(false);
			AdWeb.Until(() => admob.bannerActive);
			Host.Frame();
			Assert.Equal(0, ads.GetActualActiveBanner());
			Assert.False(ads.QualatraBanner.activeSelf);

			// "Show Next Banner" stops AdMob and starts the provider after it, not AdMob again.
			Host.Click(50, 480 - 280);
			// (50, 480 - 280) is GUI point (50, 280), where that button sits; the wait covers the
			// frames the switch takes.
			AdWeb.Until(() => ads.QualatraBanner.activeSelf);
			Assert.False(admob.bannerActive);
			Assert.Equal(1, ads.GetActualActiveBanner());

			// Past the last code the list is asked again and the rotation starts over at AdMob.
			Host.Click(50, 480 - 280);
			AdWeb.Until(() => admob.bannerActive);
			Assert.False(ads.QualatraBanner.activeSelf);
			Assert.Equal(3, web.Asked(AdWeb.List).Length);
			Assert.Empty(Host.Exceptions);
		}
	}

	[Fact]
	public void BannersStayOffInExcludedLevelsAndAdScenes()
	{
		// The house picture is on the server, so an empty request list later shows it was never
		// asked for, not that it failed to arrive.
		using (var web = new AdWeb(AdWeb.HouseAd, AdWeb.Png(320, 50)))
		{
			AdMobAndroid.banner = null;
			// The scene loaded by Stage.Load is level 0, which the manager's and the banner's
			// lists exclude; the adapter excludes nothing, so its banner staying null rests on the
			// scene itself.
			Stage.Load("VideoAd", () =>
			{
				Globals();
				Manager(new int[0], new[] { 0 });
				Adapter(new int[0], true);
				Banner(true, new[] { 0 }).bannerActive = true;
			});
			// Half a second of real frames lets any request started at load reach the server
			// before the checks.
			AdWeb.Until(() => false, 0.5f);
			Offline(true);
			Host.Frames(3);
			Assert.Null(AdMobAndroid.banner);
			Assert.Empty(web.Asked(AdWeb.HouseAd));
			Assert.Empty(Host.GuiDrawn);
			Assert.Empty(Host.Exceptions);
		}
	}

	[Fact]
	public void HouseBannerPlacesTheFetchedImageAndATapOpensTheStore()
	{
		// The .redirect file makes the server answer redirect.pl with a 302 to the store address,
		// which is the address expected to be opened.
		using (var web = new AdWeb(AdWeb.HouseAd, AdWeb.Png(320, 50), AdWeb.Redirect + ".redirect", "market://details?id=com.example.boss"))
		{
			QualatraBanner banner = null;
			Stage.Load("WrakMaster", () =>
			{
				Globals();
				banner = Banner(true, new int[0]);
				banner.bannerActive = true;
				banner.showTestGUIButtons = true;
				banner.loadImage = new Texture2D(64, 64);
				banner.backgroundTexture = new Texture2D(64, 64);
			});
			// 320x50 at scale 1.5, middle bottom of 800x480: x = (800 - 480) / 2 = 160 and y = 480
			// - 75 = 405.
			var icon = new Rect(160, 405, 480, 75);
			// Start asks for the picture, once.
			AdWeb.Until(() => Host.GuiDrawn.Any(d => d.rect == icon));
			// Single: the picture is asked for exactly once, and its form body carries the global
			// app query.
			Assert.Contains("app_id=7", web.Asked(AdWeb.HouseAd).Single().Body);

			Host.Click(400, 40);
			AdWeb.Until(() => Host.OpenedUrls.Count > 0);
			Assert.Equal("market://details?id=com.example.boss", Host.OpenedUrls.Single());
			// The redirect request's query names the script the tap came from.
			Assert.Equal("houseads.pl", web.Asked(AdWeb.Redirect)[0].Query);
			Assert.True(banner.bannerShowed);
			// A second tap sends the same fields again, not a second redirect_id.
			Host.Click(400, 40);
			AdWeb.Until(() => Host.OpenedUrls.Count > 1);
			Assert.All(web.Asked(AdWeb.Redirect), r => Assert.Equal("app_id=7&lang=de&redirect_id=houseads.pl", r.Body));

			Host.Click(50, 480 - 175);   // "Hide Banner"
			Host.Frames(2);
			Assert.DoesNotContain(Host.GuiDrawn, d => d.rect == icon);
			Host.Click(50, 480 - 230);   // "Show Banner"
			Host.Frames(2);
			Assert.Contains(Host.GuiDrawn, d => d.rect == icon);

			banner.waitTimeNextReload = 0f;   // the reload timer, in real time, is up
			AdWeb.Until(() => web.Asked(AdWeb.HouseAd).Length > 1);
			// The reload's body has no redirect_id, though the taps sent one with each redirect
			// request.
			Assert.DoesNotContain("redirect_id", web.Asked(AdWeb.HouseAd)[1].Body);
		}
	}

	[Fact]
	public void AdMobBannerKeepsOneInstanceAndFollowsLevelsSettingsAndConnection()
	{
		// Without the global variables object the banner is made all the same.
		AdMobAndroid.banner = null;
		Stage.Load("WrakMaster", () => Adapter(new int[0], true));
		Host.Frame();
		Assert.Equal(AdMobAndroidAd.phone320x50, AdMobAndroid.banner);
		Assert.Empty(Host.Exceptions);

		Stage.Load("WrakMaster", () =>
		{
			Globals();
			Adapter(new[] { 1 }, true).selectedBanner = QualatraAdMobAndroidAdapter.bannerFormat.qualatraSmartBanner;
		});
		// Level 0 sets the adapter to the smart format and excludes level 1; level 1 brings a
		// second adapter and a settings object asking for 728x90.
		Host.RegisterScene("Throwing", 1, () =>
		{
			Adapter(new[] { 1 }, true);
			Stage.Add<ChangeSettingsAndroid>("Settings").selectedBanner = QualatraAdMobAndroidAdapter.bannerFormat.tablet728x90;
		});
		// Android and a 1280x720 screen: from here the chosen banner depends on the screen size in
		// inches, set through the dpi.
		Host.Platform = RuntimePlatform.Android;
		Host.SetScreen(1280, 720);
		android.view.Display.dpi = 320;   // 4 x 2.25 inches: a phone
		Application.LoadLevel("WrakMaster");
		Host.Frames(2);
		// Found by search, since the adapter was made in the scene's setup and no reference was
		// kept.
		var admob = (QualatraAdMobAndroidAdapter)UnityEngine.Object.FindObjectOfType(typeof(QualatraAdMobAndroidAdapter));
		Assert.Equal("pub-main", AdMobAndroid.publisherId);
		// Though set to the smart format, at phone size the adapter asks for 320x50.
		Assert.Equal(AdMobAndroidAd.phone320x50, AdMobAndroid.banner);
		Assert.False(AdMobAndroid.bannerHidden);

		android.view.Display.dpi = 160;   // an 8.6 inch tablet
		// Called directly after the dpi change: at tablet size the same setting gives the smart
		// banner.
		admob.createBanner();
		Assert.Equal(AdMobAndroidAd.smartBanner, AdMobAndroid.banner);

		Application.LoadLevel(1);
		Host.Frames(2);
		// Level 1 built a second adapter, yet only the first is left; the banner follows level 1's
		// settings object (728x90) and is hidden, level 1 being on the excluded list.
		Assert.Same(admob, Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(QualatraAdMobAndroidAdapter))));
		Assert.Equal(AdMobAndroidAd.tablet728x90, AdMobAndroid.banner);
		Assert.True(AdMobAndroid.bannerHidden);

		Application.LoadLevel(0);
		Host.Frames(2);
		Assert.False(AdMobAndroid.bannerHidden);
		// Clearing bannerActive hides the banner within one frame.
		admob.bannerActive = false;
		Host.Frame();
		Assert.True(AdMobAndroid.bannerHidden);
		admob.bannerActive = true;
		// Going offline clears bannerActive by itself, which is why it was set back to true just
		// before.
		Offline(true);
		Host.Frames(2);
		Assert.False(admob.bannerActive);
		Assert.True(AdMobAndroid.bannerHidden);
		// Back online the banner shows again.
		Offline(false);
		Host.Frames(2);
		Assert.True(admob.bannerActive);
		Assert.False(AdMobAndroid.bannerHidden);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TestBannerOpensTheStoreAndLeavesInThePreAdScene()
	{
		QualatraTestBanner banner = null;
		Stage.Load("WrakMaster", () =>
		{
			banner = Stage.Add<QualatraTestBanner>("TestBanner");
			banner.houseAdBanner = new Texture2D(320, 50);
			banner.myGuiStyle = new GUIStyle();
			// Top left with margin 10 scales like the banner: 10 x 1.5 = 15 for x and y, and
			// 320x50 becomes 480x75.
			banner.LeftTop = true;
			banner.marginOverall = 10;
		});
		Host.RegisterScene("PreAd", 1, () => { });
		Host.Frame();
		Assert.Contains(Host.GuiDrawn, d => d.rect == new Rect(15, 15, 480, 75));
		// GUI point (100, 40), inside the rect at y 15..90.
		Host.Click(100, 480 - 40);
		Host.Frame();
		Assert.Equal("market://details?id=com.example.gingerbreadrun", Host.OpenedUrls.Single());
		// The test banner is expected not to survive loading PreAd, checked after three frames.
		Application.LoadLevel("PreAd");
		Host.Frames(3);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(QualatraTestBanner)));
	}

	/// <summary>
	/// Builds the video player with its two network components, a four-slot order, no timed wait
	/// and a VideoAdCaller named Menu; then Android and twelve frames of start-up before any ask.
	/// </summary>
	static AdPlayer Player(string scene, bool premium = false)
	{
		AdPlayer player = null;
		Stage.Load(scene, () =>
		{
			Globals(premium);
			player = Stage.Add<AdPlayer>("AdPlayer");
			player.gameObject.AddComponent<ApplifierImpactMobile>();
			player.gameObject.AddComponent<ViewsterAdPlayer>();
			player.adOrder = new string[4];
			player.blackTexture = new Texture2D(4, 4);
			player.videoTimedMinWait = player.videoTimedMaxWait = 0;
			player.VungleId = "vungle-app";
			Stage.Add<VideoAdCaller>("Menu");
		});
		Host.Platform = RuntimePlatform.Android;
		Host.Frames(12);
		return player;
	}

	static VideoAdCaller AskForVideo()
	{
		var caller = (VideoAdCaller)UnityEngine.Object.FindObjectOfType(typeof(VideoAdCaller));
		caller.log = "";
		// GameObject.Find returns null when no object of that name exists, and SendMessage would
		// then throw a NullReferenceException; the caller's game object is passed along, and its
		// log is where the answer is looked for.
		GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAdTimed", caller.gameObject);
		return caller;
	}

	[Fact]
	public void VideoAdPlaysTheFirstNetworkLogsItAndAnswersTheCaller()
	{
		// The order names more networks than the inspector's four slots.
		using (var web = new AdWeb(AdWeb.VideoOrder, "applifier,vungle,adcolony,viewster,brightroll", AdWeb.PlayLog, "0"))
		{
			Player("WrakMaster");
			VideoAdCaller caller = AskForVideo();
			// Contains("seen") is also true for "unseen"; the exact log is checked next.
			AdWeb.Until(() => caller.log.Contains("seen") && web.Asked(AdWeb.PlayLog).Length > 0);
			Assert.Equal("pause seen resume ", caller.log);
			// AudioListener.pause is expected to be off again once the ad is over.
			Assert.False(AudioListener.pause);
			Assert.Contains("app_id=7", web.Asked(AdWeb.VideoOrder).Single().Body);
			// The play log's body names the network first, then the app query.
			Assert.StartsWith("ad_network=applifier&app_id=7", web.Asked(AdWeb.PlayLog).Single().Body);
			Assert.Empty(Host.Exceptions);
		}
	}

	[Fact]
	public void VideoAdAnswersAtOnceOfflineOrOffAndroidAndFallsThroughANetworkWithoutAd()
	{
		using (var web = new AdWeb(AdWeb.VideoOrder, "brightroll,vungle", AdWeb.PlayLog, "0"))
		{
			Player("WrakMaster");
			Offline(true);
			// Offline the answer comes inside the SendMessage call, so the log is read without
			// running a frame.
			Assert.Equal("unseen ", AskForVideo().log);
			Offline(false);
			// Off Android the answer likewise comes at once.
			Host.Platform = RuntimePlatform.WindowsEditor;
			Assert.Equal("unseen ", AskForVideo().log);
			Host.Platform = RuntimePlatform.Android;

			// BrightRoll plays its one pre-fetched ad; the next time it has none and Vungle plays.
			VideoAdCaller caller = AskForVideo();
			AdWeb.Until(() => caller.log.Contains("seen") && web.Asked(AdWeb.PlayLog).Length == 2);
			AdWeb.Until(() => false, 0.3f);
			caller = AskForVideo();
			AdWeb.Until(() => caller.log.Contains("seen") && web.Asked(AdWeb.PlayLog).Length == 3);
			// This ask logs pause and resume before the answer, an order unlike the first video
			// check.
			Assert.Equal("pause resume seen ", caller.log);
			// "ad_network=" is 11 characters, so the first field "ad_network=vungle" gives
			// "vungle" after Substring(11).
			Assert.Equal(new[] { "brightroll", "brightroll", "vungle" }, web.Asked(AdWeb.PlayLog).Select(r => r.Body.Split('&')[0].Substring(11)));
			Assert.Empty(Host.Exceptions);
		}
	}

	[Fact]
	public void PromoIconPulsesAndOpensTheRedirectAndTheFacebookButtonItsPage()
	{
		using (var web = new AdWeb(AdWeb.AppSpot, AdWeb.Png(128, 128), AdWeb.Redirect + ".redirect", "market://details?id=com.example.promo"))
		{
			Stage.Load("WrakMaster", () =>
			{
				Globals();
				var spot = Stage.Add<appSpot>("AppSpot Android");
				spot.RightTop = true;
				spot.iconSize = 64;
				spot.myGuiStyle = new GUIStyle();
				// One texture serves as both the loading image and the background.
				spot.loadImage = spot.backgroundTexture = new Texture2D(64, 64);
				var facebook = Stage.Add<facebookLink>("Facebook");
				facebook.facebookIcon = new Texture2D(64, 64);
				facebook.LeftBottom = true;
				facebook.iconSize = 16;
				facebook.myGuiStyle = new GUIStyle();
			});
			// 128x128 on 800x480 scales by 3.75: a 240 pixel icon at the top right, pulsing around it.
			Func<Rect?> icon = () => Host.GuiDrawn.Where(d => d.rect.x > 500).Select(d => (Rect?)d.rect).FirstOrDefault();
			// The icon is the first drawn rect with x beyond 500, the right part of the screen.
			AdWeb.Until(() => icon() != null);
			Rect first = icon().Value;
			// Icon size 64 at scale 3.75 is 240 pixels; at the top right its box is x 560..800, y
			// 0..240, centre (680, 120), and the tolerance lets the pulse change the size around
			// that centre.
			Assert.InRange(first.center.x, 679.9f, 680.1f);
			Assert.InRange(first.center.y, 119.9f, 120.1f);
			// Up to one second for the pulse to move the width away from the first frame's.
			AdWeb.Until(() => icon().Value.width != first.width, 1f);
			Assert.NotEqual(first.width, icon().Value.width);
			// The link icon, size 16, is a 120 pixel square at the bottom left: y = 480 - 120 =
			// 360.
			Assert.Contains(Host.GuiDrawn, d => d.rect == new Rect(0, 360, 120, 120));

			// Taps the icon's centre, GUI point (680, 120).
			Host.Click(680, 480 - 120);
			AdWeb.Until(() => Host.OpenedUrls.Count > 0);
			Assert.Equal("market://details?id=com.example.promo", Host.OpenedUrls.Single());
			Assert.Equal("appspot.pl", web.Asked(AdWeb.Redirect)[0].Query);
			// GUI point (60, 420), inside the link square at y 360..480.
			Host.Click(60, 60);
			Host.Frame();
			Assert.Equal("http://www.facebook.com/qualatra", Host.OpenedUrls.Last());
		}
	}

	[Fact]
	public void PremiumAppsShowNoBannerIconLinkOrVideo()
	{
		using (var web = new AdWeb(AdWeb.AppSpot, AdWeb.Png(128, 128), AdWeb.HouseAd, AdWeb.Png(320, 50)))
		{
			Player("WrakMaster", true);
			// A premium app answers the video ask at once, unseen.
			Assert.Equal("unseen ", AskForVideo().log);
			Host.RegisterScene("Office", 1, () =>
			{
				Banner(true, new int[0]).bannerActive = true;
				var spot = Stage.Add<appSpot>("AppSpot Android");
				spot.myGuiStyle = new GUIStyle();
				var facebook = Stage.Add<facebookLink>("Facebook");
				facebook.facebookIcon = new Texture2D(64, 64);
				facebook.myGuiStyle = new GUIStyle();
			});
			// Level 1 brings a house banner, a promo icon and a link; the app-spot picture is
			// still asked for, and the waits cover its arrival.
			Application.LoadLevel(1);
			AdWeb.Until(() => web.Asked(AdWeb.AppSpot).Length > 0);
			AdWeb.Until(() => false, 0.3f);
			// No house picture is asked for and nothing at all is drawn, the promo icon included.
			Assert.Empty(web.Asked(AdWeb.HouseAd));
			Assert.Empty(Host.GuiDrawn);
		}
	}
}
