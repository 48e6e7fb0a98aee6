/*
 * Checks the app's shell scripts (pre-ad and post-ad pages, start pages, the quit menu and back
 * key, the loading spinner, the start-up optimizer, screenshots and a web picture capture) by
 * registering numbered scenes with the host, loading them and driving taps, keys and frames. Level
 * loads that a tap or key starts are checked after a further frame, and Back can also run time for
 * the scripts' timed steps. State passes between scenes and launches through PlayerPrefs such as
 * FromEnrty, which FromEntryNextLaunch reads back after a host reset.
 */
using System;
using System.IO;
using IOPath = System.IO.Path;
using System.Linq;
using System.Net;
using System.Net.Http;
using JalbeNor;
using UnityEngine;
using Xunit;

public class AppShellTests
{
	/// <summary>
	/// Scene setup that adds nothing, for levels a check only needs to reach.
	/// </summary>
	static readonly Action None = () => { };

	// A tap at (x, y) in GUI pixels (y down from the top), seen by the OnGUI pass of the next frame.
	static void Tap(float x, float y) { Host.Click(x, Screen.height - y); Host.Frame(); }

	// The back key: down in one frame, up in the next, then time for the scripts' waits.
	static void Back(float wait = 0) { Host.PressKey(KeyCode.Escape); Host.Frames(2); Host.RunFor(wait); }

	/// <summary>
	/// phase goes into global_postpread; the optimizer checks show the resize happens with "pread"
	/// and not with "postad".
	/// </summary>
	static void Optimizer(string phase = "")
	{
		Stage.Add<GlobalVariables>("_KC Global Variable - do not destroy").global_postpread = phase;
		Stage.Add<OptimizeScreen>("Optimize Screen Resolution");
	}

	// 256x128 art: on 800x480 the buttons lie at y 212..387, quit x 25..275, more ..525, cancel ..778.
	static quitMenuTest QuitMenu()
	{
		// Both menu states use the same 256x128 art, so the button bands above hold for the quit
		// and the resume menu alike; gotoQuitLevel 1 is the level the quit button is expected to
		// load.
		var menu = Stage.Add<quitMenuTest>("Quit Menu");
		menu.imageBackground = menu.imageBackgroundResume = new Texture2D(256, 128);
		menu.imageSizeLandscape = 1;
		menu.gotoQuitLevel = 1;
		return menu;
	}

	/// <summary>
	/// Portrait art 240x800 and landscape art 800x480, one for each screen shape the checks switch
	/// between.
	/// </summary>
	static ShowPreAd PreAd()
	{
		var ad = Stage.Add<ShowPreAd>("PreAd");
		ad.preAdImagePortrait = new Texture2D(240, 800);
		ad.preAdImageLandscape = new Texture2D(800, 480);
		return ad;
	}

	[Fact]
	public void PreAdTapsOpenTheStoreOrLoadTheNextLevel()
	{
		// PreAd is level 0 and Entry level 1, the level the lower tap is expected to load.
		Stage.Load("PreAd", () => PreAd());
		Host.RegisterScene("Entry", 1, None);
		// On the 800x480 landscape screen the upper tap opens an address and the lower one starts
		// the load, seen after one more frame.
		Tap(400, 100);
		Tap(400, 300);
		Host.Frame();
		Assert.Equal("Entry", Application.loadedLevelName);
		// Portrait 480x800: the same pair of taps, placed for the tall picture.
		Host.SetScreen(480, 800);
		Host.LoadScene("PreAd");
		Tap(240, 300);
		Tap(240, 600);
		Host.Frame();
		Assert.Equal("Entry", Application.loadedLevelName);
		// One address from each orientation, in tap order.
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.talking.a3headeddragon", "market://search?q=examplepublisher" }, Host.OpenedUrls);
	}

	[Fact]
	public void StartPagesLoadTheirLevelsAndResizeTheScreen()
	{
		Stage.Load("PreAd", None);
		// Levels 0 to 4; both start pages carry the optimizer with no phase set.
		Host.RegisterScene("Start", 1, () => { Stage.Add<StartTest>("Start"); Optimizer(); });
		Host.RegisterScene("Two", 2, () => { Stage.Add<twoTest>("Two"); Optimizer(); });
		Host.RegisterScene("Three", 3, None);
		Host.RegisterScene("VideoAd", 4, None);
		Host.SetScreen(2560, 1440);
		Host.LoadScene("Start");
		// From 2560x1440 the start page's tap leaves the screen at 1280x720, half on each side.
		Tap(400, 200);
		Assert.Equal(new Vector2(1280, 720), new Vector2(Screen.width, Screen.height));
		Host.SetScreen(1920, 1080);
		Host.LoadScene("Two");
		// Key A, down and up over two frames, gives the second page the same resize from
		// 1920x1080.
		Host.PressKey(KeyCode.A);
		Host.Frames(2);
		Assert.Equal(new Vector2(1280, 720), new Vector2(Screen.width, Screen.height));
		// Each entry is a scene, a GUI tap point and the level name expected after the load frame.
		foreach (var (scene, x, y, next) in new[] { ("Start", 200, 50, "Three"), ("Start", 50, 100, "PreAd"), ("Two", 250, 200, "VideoAd"), ("Two", 200, 50, "Start") })
		{
			Host.LoadScene(scene);
			Tap(x, y);
			Host.Frame();
			Assert.Equal(next, Application.loadedLevelName);
		}
	}

	[Fact]
	public void BackIconLoadsHomeLogoSwapsAndPrefsReset()
	{
		ChangeLogo logo = null;
		Stage.Load("PrePostAd", () =>
		{
			PlayerPrefs.SetString("GameType", "Boxing");
			PlayerPrefs.SetString("WaterReplayStatus", "Replay");
			Stage.Add<PrePostSetPlayerPrefs>("Prefs");
			var icon = Stage.Add<IconBackToMenu>("Back");
			icon.guiSkin = new GUISkin();
			icon.HomeLevelNumber = 1;
			logo = Stage.Add<ChangeLogo>("Logo");
			logo.PreLogo = Stage.Make("Pre");
			logo.PostLogo = Stage.Make("Post");
			logo.PostLogo.SetActive(false);
			// The pre logo stays 0.5 s: shown at 0.4 s, replaced by the post logo at 0.6 s.
			logo.ShowtimePreLogo = 0.5f;
		});
		Host.RegisterScene("Home", 1, None);
		Host.SetScreen(960, 540);
		Host.RunFor(0.4f);
		Assert.True(logo.PreLogo.activeSelf);
		Host.RunFor(0.2f);
		Assert.False(logo.PreLogo.activeSelf);
		Assert.True(logo.PostLogo.activeSelf);
		// The prefs script overwrote the values set in setup: GameType becomes "Nix" and the
		// replay status empty.
		Assert.Equal("Nix", PlayerPrefs.GetString("GameType"));
		Assert.Equal("", PlayerPrefs.GetString("WaterReplayStatus"));
		// GUI point (700, 120) on 960x540 hits the back icon, and level 1, Home, loads.
		Tap(700, 120);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	/// <summary>
	/// PreAd is level 0, PostAd level 1 (the quit target) and Game level 2, with a camera tagged
	/// MainCamera so Camera.main finds it for the ray check; quitController adds an empty object
	/// named QuitController.
	/// </summary>
	static quitMenuTest GameWithQuitMenu(bool quitController)
	{
		quitMenuTest menu = null;
		Stage.Load("PreAd", None);
		Host.RegisterScene("PostAd", 1, None);
		Host.RegisterScene("Game", 2, () =>
		{
			Stage.Add<Camera>("Camera").gameObject.tag = "MainCamera";
			menu = QuitMenu();
			menu.rayban = true;
			if (quitController) Stage.Make("QuitController");
		});
		Host.LoadScene("Game");
		return menu;
	}

	[Fact]
	public void QuitMenuFreezesTimeAndActsOnItsButtons()
	{
		GameWithQuitMenu(false);
		// One back press opens the menu and stops time.
		Back();
		Assert.Equal(0, Time.timeScale);
		// The ray through the screen centre hits the blocker the menu makes because rayban is set.
		Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(400, 240, 0)), out RaycastHit hit));
		Assert.Equal("RayBan Object (Quit Menu)", hit.collider.name);
		// GUI (400, 300) lies in the middle button, x 275..525: it opens the store, gives time
		// back and removes the blocker.
		Tap(400, 300);
		Assert.Equal("market://details?id=com.example.samplegame", Host.OpenedUrls.Single());
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("RayBan Object (Quit Menu)"));
		// Pausing the app shows the menu again with time stopped; the middle button then resumes.
		Host.Pause(true);
		Host.Frame();
		Assert.Equal(0, Time.timeScale);
		Tap(400, 250);
		Assert.Equal(1, Time.timeScale);
		Back();
		// The left button, x 25..275, quits to level 1, with time running again.
		Tap(100, 300);
		Host.Frame();
		Assert.Equal("PostAd", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ResumeWithoutTimeFreezeClosesTheOverlay()
	{
		// timeFreeze off: the menu opened by the pause is closed by the resume tap, leaving
		// nothing drawn.
		Stage.Load("Game", () => QuitMenu().timeFreeze = false);
		Host.Pause(true);
		Host.Frame();
		Tap(400, 250);
		Host.Frame();
		Assert.Empty(Host.GuiDrawn);
	}

	[Fact]
	public void CancelKeepsTheApp()
	{
		quitMenuTest menu = GameWithQuitMenu(true);
		Back();
		// With a QuitController object present, Cancel (x 525..778) keeps the game level, sets
		// FromEnrty to 99, deactivates the menu and removes the blocker, and the app does not
		// quit.
		Tap(600, 300);
		Host.Frames(2);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(99, PlayerPrefs.GetInt("FromEnrty"));
		Assert.False(menu.gameObject.activeSelf);
		Assert.Null(GameObject.Find("RayBan Object (Quit Menu)"));
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.False(Host.HasQuit);
	}

	// PrePostAd (1), the menu scene (2) with the entry page or the level manager shown, a game (3).
	static void BackKeyScenes(bool entryShown)
	{
		Stage.Load("PreAd", None);
		Host.RegisterScene("PrePostAd", 1, () => PreAd());
		Host.RegisterScene("Menu", 2, () =>
		{
			var levels = Stage.Add<LevelManager>("LEVEL_MANAGER");
			levels.levelPage = Stage.Make("Level_PAGE");
			// Two group pages, both hidden, so a back press from the levels can be seen to show
			// them.
			for (int i = 0; i < 2; i++) levels.groupPages.Add(Stage.Make("Group_PAGE" + i));
			levels.groupPages.ForEach(page => page.SetActive(false));
			// One pair is shown: the entry pair when entryShown, else the level manager pair.
			foreach (string name in new[] { "LEVEL_MANAGER_PORTRAIT", "LEVEL_MANAGER_TOOL", "ENTRY_PAGE_PORTRAIT", "ENTRY_PAGE_TOOL" })
				Stage.Make(name).SetActive(name.StartsWith("ENTRY") == entryShown);
			// The quit menu waits inactive in the menu level until the back key reaches it.
			QuitMenu().gameObject.SetActive(false);
		});
		Host.RegisterScene("Game", 3, () => Stage.Add<QuitButtonController>("Back Key"));
		Host.LoadScene("Game");
		// Back from the game, with 0.6 s for the timed steps, loads the menu level.
		Back(0.6f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	// The next launch on the device: PlayerPrefs as they were last saved.
	static int FromEntryNextLaunch()
	{
		Host.Reset(IOPath.Combine(Stage.Folder, "Data"), IOPath.Combine(Stage.Folder, "Persistent"));
		return PlayerPrefs.GetInt("FromEnrty");
	}

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	/// <summary>
	/// Counts direct children only: objects whose parent is this transform, not deeper ones.
	/// </summary>
	static int Children(GameObject go) { return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Count(t => ((Transform)t).parent == go.transform); }

	[Fact]
	public void BackKeyGoesFromGameToLevelsToGroupsToEntryToQuitMenu()
	{
		BackKeyScenes(false);
		// Levels to groups: all group pages shown, the level page hidden, and a page count of 2.
		Back(0.6f);
		Assert.True(LevelManager.instance.groupPages.All(page => page.activeSelf));
		Assert.False(LevelManager.instance.levelPage.activeSelf);
		Assert.Equal(2, LevelManager.instance.countPages);
		Assert.False(Shown("ENTRY_PAGE_PORTRAIT"));
		// Groups to the entry page, which replaces the level manager pair.
		Back(0.6f);
		Assert.True(Shown("ENTRY_PAGE_PORTRAIT"));
		Assert.False(Shown("LEVEL_MANAGER_PORTRAIT"));
		Back(0.6f);
		Assert.True(Shown("Quit Menu"));
		// Reaching the quit menu from the entry page sets FromEnrty to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("FromEnrty"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuitFromTheEntryPageEndsTheAppOnThePostAd()
	{
		BackKeyScenes(true);
		Back(0.6f);
		// The quit button loads level 1, PrePostAd.
		Tap(100, 300);
		Host.Frame();
		Assert.Equal("PrePostAd", Application.loadedLevelName);
		Host.SetScreen(480, 800);
		// In portrait the post-ad page's lower tap quits, but only on the frame after the tap.
		Tap(240, 600);
		Assert.False(Host.HasQuit);
		Host.Frame();
		Assert.True(Host.HasQuit);
		Assert.Empty(Host.Exceptions);
		// The quit left FromEnrty saved as 99 for the next launch.
		Assert.Equal(99, FromEntryNextLaunch());
		// The entry page as the first scene: back with FromEnrty 1 quits from the quit menu itself.
		Stage.Load("Entry", () => { PlayerPrefs.SetInt("FromEnrty", 1); QuitMenu(); });
		Back();
		Host.Frame();
		Assert.True(Host.HasQuit);
		Assert.Equal(99, FromEntryNextLaunch());
		// The post-ad alone, in landscape: reached from the entry quit menu, its tap quits too.
		Stage.Load("PrePostAd", () => { PlayerPrefs.SetInt("FromEnrty", 1); PreAd(); });
		Tap(400, 300);
		Host.Frame();
		Assert.True(Host.HasQuit);
		Assert.Equal(99, FromEntryNextLaunch());
	}

	[Fact]
	public void BackKeyInScenesGamesAndPreAds()
	{
		Stage.Load("PreAd", None);
		// The entry page's quit menu quits to level 0 and waits inactive.
		Host.RegisterScene("Entry_Page", 1, () => { quitMenuTest menu = QuitMenu(); menu.gotoQuitLevel = 0; menu.gameObject.SetActive(false); });
		Host.RegisterScene("Level_Manager", 2, None);
		// With isScenesGame set, back goes through the menu scenes as levels: Game, then
		// Level_Manager, then Entry_Page.
		Host.RegisterScene("Game", 3, () => Stage.Add<QuitButtonController>("Back Key").isScenesGame = true);
		Host.LoadScene("Game");
		foreach (string next in new[] { "Level_Manager", "Entry_Page" })
		{
			Back(0.6f);
			Assert.Equal(next, Application.loadedLevelName);
		}
		// Back on the entry page opens its menu; the quit tap loads PreAd and leaves FromEnrty at
		// 1.
		Back(0.6f);
		Tap(100, 300);
		Host.Frame();
		Assert.Equal("PreAd", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("FromEnrty"));
		// In PreAd itself the back key quits the app on the following frame.
		Host.LoadScene("PreAd");
		Back();
		Host.Frame();
		Assert.True(Host.HasQuit);
	}

	// The entry scene (0) quits to the game (1) on Escape; both have a loading indicator.
	static loadingActivityIndicator LoadingScenes(bool timeOut)
	{
		loadingActivityIndicator spinner = null;
		Stage.Load("Entry", () =>
		{
			// FromEnrty 99 and a menu without time freeze: one back press is expected to take the
			// app straight to level 1.
			PlayerPrefs.SetInt("FromEnrty", 99);
			QuitMenu().timeFreeze = false;
			spinner = Stage.Add<loadingActivityIndicator>("Loading");
			spinner.loadImage = new Texture2D(64, 64);
			spinner.backgroundTexture = new Texture2D(64, 64);
		});
		Host.RegisterScene("Game", 1, () => Stage.Add<loadingActivityIndicator>("Loading 2"));
		Host.Frame();
		// Nothing turns before a load starts.
		Assert.Empty(Host.GuiDrawn.Where(d => d.texture == spinner.loadImage));
		// timeOut is set only after the first frame, so the second spinner check can watch it
		// being reset.
		spinner.timeOut = timeOut;
		Back();
		Assert.Equal("Game", Application.loadedLevelName);
		return spinner;
	}

	[Fact]
	public void LoadingSymbolTurnsExactlyWhileALevelLoads()
	{
		loadingActivityIndicator spinner = LoadingScenes(false);
		// The background is 64 x 1.5 = 96 pixels centred on 800x480: x = 400 - 48 = 352, y = 240 -
		// 48 = 192; the symbol's rect is expected to differ, as it turns.
		Rect back = Host.GuiDrawn.Single(d => d.texture == spinner.backgroundTexture).rect;
		Rect symbol = Host.GuiDrawn.Single(d => d.texture == spinner.loadImage).rect;
		Assert.Equal(new Rect(352, 192, 96, 96), back);
		Assert.NotEqual(back, symbol);
		// One frame after the load the symbol is gone.
		Host.Frame();
		Assert.Empty(Host.GuiDrawn.Where(d => d.texture == spinner.loadImage));
		// A page button's asynchronous load runs over the next frame: the spinner turns in it and is gone after.
		Stage.Add<StartTest>("Start");
		Tap(400, 50);   // "reload site"
		Host.Frame();
		Assert.Contains(Host.GuiDrawn, d => d.texture == spinner.loadImage);
		// In the load frame the spinner turns and the page object is already gone.
		Assert.Null(GameObject.Find("Start"));
		Host.Frame();
		Assert.DoesNotContain(Host.GuiDrawn, d => d.texture == spinner.loadImage);
	}

	[Fact]
	public void DuplicateIndicatorGoesAndTimeOutHidesThreeFrames()
	{
		// With timeOut set the spinner is not drawn during the load.
		loadingActivityIndicator spinner = LoadingScenes(true);
		Assert.Empty(Host.GuiDrawn.Where(d => d.texture == spinner.loadImage));
		Host.Frame();
		// The next frame leaves one indicator, the one from the entry scene; the game's own
		// "Loading 2" is removed.
		Assert.Same(spinner, UnityEngine.Object.FindObjectsOfType(typeof(loadingActivityIndicator)).Single());
		// timeOut stays set for this frame and is cleared on the next.
		Assert.True(spinner.timeOut);
		Host.Frame();
		Assert.False(spinner.timeOut);
	}

	static void StartUp(string phase, Action more = null)
	{
		Stage.Load("Start", () =>
		{
			// Start is level 0 with the optimizer in the given phase and a check set to 3 frames;
			// the 1920x1080 screen set after the load is what the optimizer records as the
			// original size.
			Optimizer(phase);
			var check = Stage.Add<CheckOptimization>("Check");
			check.passedFrames = 3;
			check.preLoadMemoryMB = 1;
			more?.Invoke();
		});
		Host.SetScreen(1920, 1080);
	}

	[Fact]
	public void StartUpPreloadsExplodesCoversAndOptimizes()
	{
		CreateObjects create = null;
		StartUp("pread", () =>
		{
			Stage.Add<MeshExploder>("Exploding Object (Mesh Explosion)").gameObject.AddComponent<KCExplode>();
			create = Stage.Add<CreateObjects>("Create");
			// Five draw calls over a list with one object and one null entry; six direct children
			// are expected after two frames.
			create.howManyDrawCalls = 5;
			create.yourObjects = new[] { Stage.Make("Menu"), null };
		});
		Host.Frames(2);
		Assert.Equal(6, Children(create.gameObject));
		// A full-screen texture covers the 1920x1080 screen while start-up runs.
		Assert.Contains(Host.GuiDrawn, d => d.kind == "DrawTexture" && d.rect == new Rect(0, 0, 1920, 1080));
		Assert.False(Shown("Exploding Object (Mesh Explosion)"));
		// The exploding object is replaced by an "(Exploded)" copy with eight children.
		Assert.Equal(8, Children(GameObject.Find("Exploding Object (Mesh Explosion) (Exploded)")));
		Assert.Equal(1920, Screen.width);
		// The resize comes on the third frame, matching passedFrames 3, and the check object is
		// gone by then.
		Host.Frame();
		Assert.Equal(new Vector2(1280, 720), new Vector2(Screen.width, Screen.height));
		Assert.False(Shown("Check"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OptimizerRunsOnceAfterPassedFramesAndOnlyInThePreAdPhase()
	{
		StartUp("postad");
		// In the post-ad phase five frames change nothing.
		Host.Frames(5);
		Assert.Equal(1920, Screen.width);
		StartUp("pread");
		Host.Frames(3);
		var globals = GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>();
		// In the pre-ad phase the globals keep the original 1920x1080 and the new 1280x720.
		Assert.Equal(new[] { 1920, 1080, 1280, 720 }, new[] { globals.optimizeOriginalWidth, globals.optimizeOriginalHeight, globals.newResolutionWidth, globals.newResolutionHeight });
		// A later screen change is left alone: the optimizer does not run a second time.
		Host.SetScreen(2560, 1440);
		Host.Frames(5);
		Assert.Equal(2560, Screen.width);
	}

	[Fact]
	public void SpaceWritesNumberedScreenshots()
	{
		// A fresh folder per run, so the two files checked can only come from this run.
		string folder = IOPath.Combine(IOPath.GetTempPath(), "boss-tests", Guid.NewGuid().ToString("N"));
		Host.Reset(IOPath.Combine(folder, "Assets"), IOPath.Combine(folder, "Persistent"));
		Host.RegisterScene("Office", 0, () => Stage.Add<TakeScreenshot>("Shot"));
		Host.LoadScene("Office");
		// Space twice, each over two frames: files are numbered from 0, named after the scene, and
		// found in the parent of the Assets folder.
		for (int i = 0; i < 2; i++) { Host.PressKey(KeyCode.Space); Host.Frames(2); }
		var shot = new Texture2D(1, 1);
		foreach (string file in new[] { "Office0.png", "Office1.png" })
			Assert.True(shot.LoadImage(File.ReadAllBytes(IOPath.Combine(folder, file))));
		// Only the last file's height is checked: 480, the screen height.
		Assert.Equal(480, shot.height);
	}

	[Fact]
	public void CapturePutsTheDownloadedPictureOnItsMaterial()
	{
		string root = IOPath.Combine(IOPath.GetTempPath(), "boss-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(IOPath.Combine(root, "ec_metros", "ourcams"));
		var picture = new Texture2D(4, 2);
		picture.SetPixel(1, 1, Color.red);
		// PNG bytes under a .jpg name; the server marks them image/jpeg by extension, and the
		// check below only looks at pixels and width.
		File.WriteAllBytes(IOPath.Combine(root, "ec_metros", "ourcams", "fridays.jpg"), picture.EncodeToPNG());
		// This check sets the process-wide proxy without AdWeb, so it keeps the old one and puts
		// it back in finally.
		IWebProxy proxy = HttpClient.DefaultProxy;
		using (var server = new StandIns.WebServer(root))
		{
			try
			{
				HttpClient.DefaultProxy = new WebProxy(server.ProxyAddress);
				Capture capture = null;
				Stage.Load("Office", () => capture = GameObject.CreatePrimitive(PrimitiveType.Plane).AddComponent<Capture>());
				// Up to 500 frames with 10 ms sleeps, about five seconds, until the download lands
				// on the plane's material.
				for (int i = 0; i < 500 && capture.renderer.material.mainTexture == null; i++) { Host.Frame(); System.Threading.Thread.Sleep(10); }
				var texture = (Texture2D)capture.renderer.material.mainTexture;
				Assert.Equal(Color.red, texture.GetPixel(1, 1));
				Assert.Equal(4, texture.width);
				// The request came through the proxy with an absolute address, so the server
				// recorded the game's host name, not its own.
				Assert.Equal("images.earthcam.com", server.Requests.Single().Host);
			}
			finally { HttpClient.DefaultProxy = proxy; }
		}
	}
}
