// Stand-in for the Unity engine: Input. The host sets the keys, mouse, touches and mouse axes for
// the next frame; a key or button is "down" in the frame it becomes held and "up" in the frame it
// is let go. Unless the host sets them, the "Mouse X" and "Mouse Y" axes follow the pointer's
// movement since the last frame, a tenth of the pixels moved, as Unity's default axes do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Menu,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_prevHeld = new HashSet<KeyCode>(), s_next = new HashSet<KeyCode>();
		static readonly bool[] s_buttons = new bool[3], s_prevButtons = new bool[3], s_nextButtons = new bool[3];
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>(), s_nextAxes = new Dictionary<string, float>();
		static Touch[] s_touches = new Touch[0];
		internal static Touch[] NextTouches = new Touch[0];
		internal static Vector3 NextMousePosition;
		internal static readonly List<KeyCode> ReleaseAfterFrame = new List<KeyCode>();
		internal static readonly List<int> ReleaseButtonsAfterFrame = new List<int>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return s_held.Contains(key) && !s_prevHeld.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_held.Contains(key) && s_prevHeld.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return s_buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return s_buttons[button] && !s_prevButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_buttons[button] && s_prevButtons[button]; }

		/// <summary>
		/// An axis name the host never set reads 0 in this stub, unlike Unity, which throws for a
		/// name missing from the Input Manager. A value the host sets also applies in full in the
		/// next frame, without the gravity and sensitivity smoothing Unity applies to keyboard axes
		/// such as Horizontal.
		/// </summary>
		public static float GetAxis(string axisName) { return s_axes.TryGetValue(axisName, out float v) ? v : 0f; }

		internal static KeyCode KeyFromName(string name)
		{
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			switch (name.ToLowerInvariant())
			{
				case "enter": case "return": return KeyCode.Return;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			KeyCode key;
			if (Enum.TryParse(name, true, out key)) return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		internal static void SetKey(KeyCode key, bool held) { if (held) s_next.Add(key); else s_next.Remove(key); }
		internal static void SetButton(int button, bool held) { s_nextButtons[button] = held; }
		internal static void SetAxis(string axisName, float value) { s_nextAxes[axisName] = value; }

		internal static void Reset()
		{
			s_held.Clear(); s_prevHeld.Clear(); s_next.Clear();
			Array.Clear(s_buttons, 0, 3); Array.Clear(s_prevButtons, 0, 3); Array.Clear(s_nextButtons, 0, 3);
			s_axes.Clear(); s_nextAxes.Clear();
			s_touches = NextTouches = new Touch[0];
			mousePosition = NextMousePosition = Vector3.zero;
			ReleaseAfterFrame.Clear(); ReleaseButtonsAfterFrame.Clear();
		}

		internal static void BeginFrame()
		{
			s_prevHeld.Clear(); s_prevHeld.UnionWith(s_held);
			s_held.Clear(); s_held.UnionWith(s_next);
			Array.Copy(s_buttons, s_prevButtons, 3);
			Array.Copy(s_nextButtons, s_buttons, 3);
			s_axes.Clear();
			s_axes["Mouse X"] = (NextMousePosition.x - mousePosition.x) * 0.1f;
			s_axes["Mouse Y"] = (NextMousePosition.y - mousePosition.y) * 0.1f;
			foreach (var a in s_nextAxes) s_axes[a.Key] = a.Value;
			s_nextAxes.Clear();
			s_touches = NextTouches;
			NextTouches = new Touch[0];
			mousePosition = NextMousePosition;
		}

		internal static void EndFrame()
		{
			foreach (KeyCode k in ReleaseAfterFrame) s_next.Remove(k);
			foreach (int b in ReleaseButtonsAfterFrame) s_nextButtons[b] = false;
			ReleaseAfterFrame.Clear();
			ReleaseButtonsAfterFrame.Clear();
		}
	}
}
