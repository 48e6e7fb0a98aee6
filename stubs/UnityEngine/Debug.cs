// Stand-in for the Unity engine: Debug, logging to standard output; the debug lines are kept for the
// host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		internal static readonly List<string> Lines = new List<string>();

		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { Lines.Add(start + " " + end); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { Lines.Add(start + " " + end); }
		/// <summary>
		/// Colour and duration ignored: the ends are recorded, where Unity draws in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { Lines.Add(start + " " + end); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Lines.Add(start + " " + (start + dir)); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { Lines.Add(start + " " + (start + dir)); }
	}
}
