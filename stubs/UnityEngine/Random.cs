// Stand-in for the Unity engine: UnityEngine.Random, with Unity's meaning (float Range includes
// both ends, int Range excludes max), seedable through Random.seed as in Unity 4.
namespace UnityEngine
{
	public static class Random
	{
		static int s_seed = System.Environment.TickCount;
		static System.Random s_rng = new System.Random(s_seed);

		// Setting the seed restarts the sequence, so the same seed gives the same numbers.
		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_rng = new System.Random(value); }
		}

		// Uniform in [0, 1], both ends included.
		public static float value { get { return s_rng.Next(0x1000001) / (float)0x1000000; } }

		public static float Range(float min, float max)
		{
			float t = value;
			return min * (1f - t) + max * t;
		}
		// Unity's int Range: min <= r < max, min when they are equal, and max < r <= min when min > max.
		public static int Range(int min, int max)
		{
			if (min < max) return (int)s_rng.NextInt64(min, max);
			if (min > max) return (int)(min - s_rng.NextInt64((long)min - max));
			return min;
		}
	}
}
