// Stand-in for the Java side of the Android app, reached through AndroidJavaClass by the Java class
// name: the C# classes here carry the Java package as their namespace. External storage is the
// folder the EXTERNAL_STORAGE environment variable names (as on Android), else the temp folder.
using System;
using System.Collections.Generic;
using System.IO;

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

namespace com.unity3d.player
{
	// Unity's Android player: the activity the app runs in.
	public class UnityPlayer
	{
		public static readonly object currentActivity = new object();
	}
}
