// Stand-in for the Unity engine: immediate-mode GUI. GUI.Button is true in the OnGUI pass of the
// frame in which the host's click falls in its rect (through GUI.matrix) while GUI.enabled; the first
// such button takes the click. What each pass draws is kept for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class GUI
	{
		// One drawn element: its kind ("Button", "Box", "Label", "DrawTexture"), rect in GUI
		// coordinates after GUI.matrix, text and texture.
		public sealed class Drawn
		{
			public string kind;
			public Rect rect;
			public string text;
			public Texture texture;
		}

		internal static Vector2? PendingClick;
		static Vector2? s_click;
		static List<Drawn> s_drawing = new List<Drawn>();
		internal static List<Drawn> LastPass { get; private set; } = new List<Drawn>();

		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static void Reset()
		{
			PendingClick = s_click = null;
			s_drawing = new List<Drawn>();
			LastPass = new List<Drawn>();
			skin = new GUISkin();
		}

		internal static void BeginPass()
		{
			s_drawing = new List<Drawn>();
			LastPass = s_drawing;
			s_click = PendingClick;
			PendingClick = null;
		}

		// Unity starts each script's OnGUI with a fresh GUI state.
		internal static void BeginCall()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
		}

		static Rect Record(string kind, Rect position, string text, Texture texture)
		{
			Vector3 min = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 max = matrix.MultiplyPoint3x4(new Vector3(position.xMax, position.yMax, 0));
			var onScreen = Rect.MinMaxRect(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Max(min.x, max.x), Mathf.Max(min.y, max.y));
			s_drawing.Add(new Drawn { kind = kind, rect = onScreen, text = text, texture = texture });
			return onScreen;
		}

		static bool Pressed(string text, Texture texture, Rect position)
		{
			Record("Button", position, text, texture);
			if (s_click == null || !enabled) return false;
			Vector3 local = matrix.inverse.MultiplyPoint3x4(new Vector3(s_click.Value.x, s_click.Value.y, 0));
			if (!position.Contains(new Vector2(local.x, local.y))) return false;
			s_click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Pressed(text, null, position); }
		/// <summary>
		/// The style is ignored here, and the press counts when the pending click is taken, where
		/// Unity draws with the style and reports the press on mouse-up.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text, null, position); }
		public static bool Button(Rect position, Texture image) { return Pressed(null, image, position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Pressed(null, image, position); }

		/// <summary>
		/// Only recorded for the host; Unity renders the box with the skin's style.
		/// </summary>
		public static void Box(Rect position, string text) { Record("Box", position, text, null); }
		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, image); }
		/// <summary>
		/// Scale mode and alpha blending are ignored: the rect is only recorded, where Unity fits
		/// and blends the texture.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Record("DrawTexture", position, null, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Record("DrawTexture", position, null, image); }
	}
}
