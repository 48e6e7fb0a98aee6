// Stand-in for the Unity engine: Application. The host sets the platform, the connectivity and the
// folders; level loads happen at the end of the frame (an asynchronous one at the end of the next
// frame, isLoadingLevel until then) from the scenes the host registered; opened
// addresses are kept for the host to read.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static readonly List<string> OpenedUrls = new List<string>();
		internal static bool HasQuit, Killed;

		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string dataPath { get; internal set; }
		public static string persistentDataPath { get; internal set; }

		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return PlayerLoop.PendingLoad != null; } }

		public static void LoadLevel(string name) { PlayerLoop.RequestLoad(name); }
		public static void LoadLevel(int index) { PlayerLoop.RequestLoad(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return LoadAsync(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadAsync(index); }
		static AsyncOperation LoadAsync(object level)
		{
			PlayerLoop.RequestLoad(level, true);
			var op = new AsyncOperation();
			if (PlayerLoop.PendingLoad == null) op.isDone = true;
			else PlayerLoop.PendingOperation = op;
			return op;
		}

		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			if (HasQuit) return;
			HasQuit = true;
			PlayerLoop.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
		}
	}
}
