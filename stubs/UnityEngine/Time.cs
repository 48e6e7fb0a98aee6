// Stand-in for the Unity engine: Time. A frame lasts a fixed step (1/60 s) times timeScale;
// realtimeSinceStartup is the real clock.
using System.Diagnostics;

namespace UnityEngine
{
	/// <summary>
	/// Time advances only when BeginFrame runs, by a fixed step scaled by timeScale, and Reset
	/// restores the startup values.
	/// </summary>
	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		const float step = 1f / 60f;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float unscaledTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

		internal static void Reset()
		{
			deltaTime = time = timeSinceLevelLoad = unscaledTime = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}

		internal static void BeginFrame()
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			unscaledTime += step;
		}
	}
}
