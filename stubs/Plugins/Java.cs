// Stand-ins for the Java side of the app reached through AndroidJavaClass/AndroidJavaObject: each C#
// class has the Java class's package and name, with only the members the scripts call. External
// storage is the folder the EXTERNAL_STORAGE environment variable names (as on Android), else the
// temp folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.unity3d.player
{
	// The Unity player: its current activity.
	public class UnityPlayer
	{
		public static android.app.Activity currentActivity = new android.app.Activity();
	}
}

namespace android.app
{
	public class Activity
	{
		public android.view.WindowManager getWindowManager() { return new android.view.WindowManager(); }
	}
}

namespace android.view
{
	public class WindowManager
	{
		public Display getDefaultDisplay() { return new Display(); }
	}

	// The device's display: the screen's pixels and the panel's density (dots per inch, 160 by default).
	public class Display
	{
		public static int dpi = 160;

		public void getMetrics(android.util.DisplayMetrics outMetrics)
		{
			outMetrics.widthPixels = Screen.width;
			outMetrics.heightPixels = Screen.height;
			outMetrics.densityDpi = dpi;
			outMetrics.density = dpi / 160f;
			outMetrics.scaledDensity = dpi / 160f;
			outMetrics.xdpi = dpi;
			outMetrics.ydpi = dpi;
		}
	}
}

namespace android.util
{
	public class DisplayMetrics
	{
		public float density, scaledDensity, xdpi, ydpi;
		public int densityDpi, heightPixels, widthPixels;
	}
}

namespace com.kauf.util
{
	// The native waiting indicator shown while a video ad is looked for.
	public class ProgressDialog
	{
		bool m_visible;

		public ProgressDialog(string color) { }
		public void setVisibility(bool visible) { m_visible = visible; }
		public bool isVisible() { return m_visible; }
	}
}

namespace com.kauf.marketing
{
	// The Qualatra video ad activity: it shows its ad for the time set in its preferences.
	public class Qualatra
	{
		static long s_timeToShowAd;

		public static void setPreferences(bool useWIFIOnly, long timeToShowAd, long timeBackButtonLocked) { s_timeToShowAd = timeToShowAd; }
		public static void startActivity() { AdScreen.Show(s_timeToShowAd / 1000f, null, null); }
	}

	// The YuMe SDK set-up; YuMe has an ad once it is initialised.
	public class YuMeInterface
	{
		internal static bool s_initialised;

		public static void init(bool useWIFIOnly, string libraryUrl, string domainId, string qsParams) { s_initialised = true; }
	}

	// The YuMe video ad activity: with an ad it shows it for the time set, without one it closes at once.
	public class YuMe
	{
		static long s_timeToShowAd;

		public static void setPreferences(long timeToShowAd) { s_timeToShowAd = timeToShowAd; }
		public static void startActivity() { AdScreen.Show(YuMeInterface.s_initialised ? s_timeToShowAd / 1000f : 0f, null, null); }
	}

	// The BrightRoll SDK: fetchAd pre-fetches one ad after init, playAd shows it and uses it up.
	public class BrightRoll
	{
		static bool s_initialised, s_adFetched;

		public static void setPreferences(bool useWIFIOnly, int placementId, int placementIdTablet, string appStoreUrl, bool enableCommercialAvoidance, string[] appContent, string[] dogoContent, string[] catContent) { }
		public static void init() { s_initialised = true; }
		public static void fetchAd() { s_adFetched = s_initialised; }
		public static bool isAdAvailable() { return s_adFetched; }

		public static bool playAd()
		{
			if (!s_adFetched) return false;
			s_adFetched = false;
			AdScreen.Show(0f, null, null);
			return true;
		}
	}
}

namespace com.kauf.util
{
	// The app's storage helper: a picture folder on external storage and the media scanner.
	public class Storage
	{
		public static readonly List<string> Scanned = new List<string>();

		// Makes <external storage>/<name>/ if needed and returns it with the separator at its end.
		public static string createFolderOnExternalStorage(string name)
		{
			string root = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE") ?? System.IO.Path.GetTempPath();
			string folder = System.IO.Path.Combine(root, name);
			Directory.CreateDirectory(folder);
			return folder + System.IO.Path.DirectorySeparatorChar;
		}

		// Indexes the file for the gallery; a path that holds no file is not indexed.
		public static string MediaScanner(object context, string path, string mimeType)
		{
			if (!File.Exists(path)) return null;
			Scanned.Add(path);
			return path;
		}
	}
}

namespace com.elbera.util
{
	// The other build's storage helper: the same folder and scanner, and a share sheet.
	public class Storage
	{
		public static readonly List<string> Shared = new List<string>();

		public static string createFolderOnExternalStorage(string name) { return com.kauf.util.Storage.createFolderOnExternalStorage(name); }
		public static void MediaScanner(string path, string mimeType) { com.kauf.util.Storage.MediaScanner(null, path, mimeType); }

		// Offers the file to the share sheet: 1 when there is a file to share, else 0.
		public static int Share(string path, string mimeType)
		{
			if (!File.Exists(path)) return 0;
			Shared.Add(path);
			return 1;
		}
	}
}
