// Stand-in for the Unity engine: the host's part. It registers scene builders by name and build
// index, loads a scene, runs frames, sets the input and the screen for the next frame, gives a GUI
// click, sends OnApplicationPause and OnApplicationQuit, and reads what the app opened or whether it
// quit. The example and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<Exception> Exceptions = new List<Exception>();

		// A fresh engine: no objects, no scenes, time at zero, editor platform, online, the folders given.
		public static void Reset(string dataPath, string persistentDataPath)
		{
			PlayerLoop.Reset();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Physics.Reset();
			Exceptions.Clear();
			Debug.Lines.Clear();
			Application.OpenedUrls.Clear();
			Application.HasQuit = Application.Killed = false;
			PlayerPrefs.Forget();
			Application.platform = RuntimePlatform.WindowsEditor;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			Application.dataPath = dataPath;
			Application.persistentDataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
			WebCamTexture.s_devices = new WebCamDevice[0];
			WebCamTexture.s_frames.Clear();
			WebCamTexture.s_rotation = 0;
			Screen.width = 800;
			Screen.height = 480;
		}

		public static void RegisterScene(string name, int index, Action build) { PlayerLoop.RegisterScene(name, index, build); }
		public static void LoadScene(string name) { PlayerLoop.LoadNow(name); }

		public static void Frame() { PlayerLoop.Frame(); }
		public static void Frames(int count) { for (int i = 0; i < count; i++) PlayerLoop.Frame(); }
		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end && Time.timeScale > 0) PlayerLoop.Frame();
		}

		public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }
		public static NetworkReachability Reachability { get { return Application.internetReachability; } set { Application.internetReachability = value; } }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// Input for the frames that follow.
		public static void PressKey(KeyCode key) { Input.SetKey(key, true); Input.ReleaseAfterFrame.Add(key); }
		public static void SetMouse(float x, float y) { Input.NextMousePosition = new Vector3(x, y, 0); }
		public static void SetMouseButton(int button, bool held) { Input.SetButton(button, held); }
		public static void SetAxis(string axisName, float value) { Input.SetAxis(axisName, value); }
		public static void SetTouches(params Touch[] touches) { Input.NextTouches = touches; }

		// A click at (x, y) in screen pixels from the bottom left, as mousePosition counts them: the
		// left button goes down in the next frame, where GUI.Button sees it, and up in the one after.
		public static void Click(float x, float y)
		{
			SetMouse(x, y);
			Input.SetButton(0, true);
			Input.ReleaseButtonsAfterFrame.Add(0);
			GUI.PendingClick = new Vector2(x, Screen.height - y);
		}

		// The webcams the device has, the picture a camera sends from now on and its rotation angle.
		public static void SetWebCams(params WebCamDevice[] devices) { WebCamTexture.s_devices = devices; }
		public static void SetWebCamPicture(string deviceName, Texture2D picture) { WebCamTexture.s_frames[deviceName] = picture; }
		public static void SetWebCamRotation(int degrees) { WebCamTexture.s_rotation = degrees; }

		public static void Pause(bool paused) { PlayerLoop.Broadcast("OnApplicationPause", paused); }
		public static void Quit() { Application.Quit(); }
		// The player's process killed: the app quits, if it was not quitting, and writes nothing more.
		public static void Kill() { Application.Killed = true; Application.Quit(); }
		public static bool HasQuit { get { return Application.HasQuit; } }
		public static IList<string> OpenedUrls { get { return Application.OpenedUrls; } }
		public static IList<string> DebugLines { get { return Debug.Lines; } }
		public static IList<GUI.Drawn> GuiDrawn { get { return GUI.LastPass; } }

		internal static void ReportException(Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}
	}
}
