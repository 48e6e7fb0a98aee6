// Stand-in for the Unity engine: the webcam. The host sets the devices, the picture each one sends
// and the video's rotation angle; a playing WebCamTexture holds the current picture of its device, a
// paused one keeps the last.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name { get; set; }
	}

	public class WebCamTexture : Texture
	{
		internal static WebCamDevice[] s_devices = new WebCamDevice[0];
		internal static readonly Dictionary<string, Texture2D> s_frames = new Dictionary<string, Texture2D>();
		internal static int s_rotation;
		Color[] m_pixels;

		public static WebCamDevice[] devices { get { return s_devices.ToArray(); } }

		public WebCamTexture() : this(s_devices.Length > 0 ? s_devices[0].name : "", 640, 480, 30) { }
		public WebCamTexture(string deviceName) : this(deviceName, 640, 480, 30) { }
		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
		{
			this.deviceName = deviceName;
			width = requestedWidth;
			height = requestedHeight;
			m_pixels = new Color[width * height];
		}

		public string deviceName { get; set; }
		public bool isPlaying { get; private set; }
		public int videoRotationAngle { get { return s_rotation; } }

		public void Play() { isPlaying = true; }
		public void Pause() { Grab(); isPlaying = false; }
		public void Stop() { isPlaying = false; }

		void Grab()
		{
			if (!isPlaying || !s_frames.TryGetValue(deviceName, out Texture2D frame)) return;
			width = frame.width;
			height = frame.height;
			m_pixels = frame.GetPixels();
		}

		public Color GetPixel(int x, int y) { Grab(); return m_pixels[y * width + x]; }
		public Color[] GetPixels() { Grab(); return (Color[])m_pixels.Clone(); }
	}
}
