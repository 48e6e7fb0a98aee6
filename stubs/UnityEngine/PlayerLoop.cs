// Stand-in for the Unity engine: the player loop. One Frame() runs Start, FixedUpdate with the physics
// step, Update, coroutines, LateUpdate, one OnGUI pass, end-of-frame coroutines, destroys and a
// pending level load (an asynchronous one at the end of the next frame), calling the scripts'
// messages (private ones too) by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> s_pendingWake = new List<Component>();
		static readonly Dictionary<string, Action> s_scenesByName = new Dictionary<string, Action>();
		static readonly Dictionary<int, string> s_sceneNames = new Dictionary<int, string>();
		static int s_defer, s_loadFrame;
		static float s_fixedTime;
		internal static object PendingLoad;
		internal static AsyncOperation PendingOperation;

		internal static void Reset()
		{
			foreach (GameObject go in s_objects.ToList()) DestroyNow(go, false);
			s_objects.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			s_pendingWake.Clear();
			s_scenesByName.Clear();
			s_sceneNames.Clear();
			s_defer = 0;
			s_fixedTime = 0;
			PendingLoad = null;
			PendingOperation = null;
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }
		internal static List<GameObject> GameObjects() { return s_objects.Where(g => !g.m_destroyed).ToList(); }
		internal static IEnumerable<Object> LiveObjects(bool includeInactive)
		{
			foreach (GameObject go in GameObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				yield return go;
				foreach (Component c in go.m_components.ToList()) if (!c.m_destroyed) yield return c;
			}
		}
		static List<MonoBehaviour> Live()
		{
			return GameObjects().SelectMany(g => g.m_components).OfType<MonoBehaviour>().Where(b => b.m_live).ToList();
		}

		// Awake and OnEnable wait while a scene or a clone is being put together, as Unity wakes a
		// loaded scene only once every object holds its fields.
		internal static IDisposable DeferAwake() { s_defer++; return new Deferral(); }
		sealed class Deferral : IDisposable
		{
			bool done;
			public void Dispose()
			{
				if (done) return;
				done = true;
				if (--s_defer > 0) return;
				List<Component> wake = s_pendingWake.ToList();
				s_pendingWake.Clear();
				foreach (Component c in wake) Wake(c);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (s_defer > 0) s_pendingWake.Add(c);
			else Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.m_destroyed || !c.gameObject.activeInHierarchy) return;
			if (!c.m_awoken)
			{
				c.m_awoken = true;
				if (c is MonoBehaviour a) Invoke(a, "Awake", null, false);
			}
			if (c is Behaviour b && b.enabled && !c.m_live && !c.m_destroyed && c.gameObject.activeInHierarchy)
			{
				c.m_live = true;
				if (c is MonoBehaviour m) Invoke(m, "OnEnable", null, false);
			}
		}

		static void Sleep(Component c)
		{
			if (!c.m_live) return;
			c.m_live = false;
			if (c is MonoBehaviour m) Invoke(m, "OnDisable", null, false);
		}

		internal static void HierarchyActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.m_components.ToList())
			{
				if (nowActive) ComponentAdded(c);
				else
				{
					Sleep(c);
					s_coroutines.RemoveAll(r => r.owner == c);
				}
			}
			foreach (Transform child in go.transform.Children.ToList())
				if (child.gameObject.activeSelf) HierarchyActivationChanged(child.gameObject, nowActive);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.m_awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b);
			else Sleep(b);
		}

		// Calls a message by name on a script: private methods and those of base classes too, with no
		// argument or one. A method returning IEnumerator runs as a coroutine.
		internal static bool Invoke(MonoBehaviour b, string methodName, object value, bool withArgument)
		{
			MethodInfo m = Find(b.GetType(), methodName, withArgument && value != null);
			if (m == null) return false;
			object result = CallMethod(b, m, value);
			if (result is IEnumerator e) StartCoroutine(b, e);
			return true;
		}

		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static MethodInfo Find(Type type, string methodName, bool preferArgument)
		{
			string key = type.FullName + ":" + methodName + ":" + preferArgument;
			if (s_methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
					.OrderBy(m => m.GetParameters().Length == (preferArgument ? 1 : 0) ? 0 : 1).ToList();
				found = candidates.FirstOrDefault();
			}
			return s_methods[key] = found;
		}

		static object CallMethod(MonoBehaviour b, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Host.ReportException(e.InnerException);
				return null;
			}
			catch (ArgumentException e)
			{
				Host.ReportException(e);
				return null;
			}
		}

		internal static void Broadcast(string methodName, object value)
		{
			foreach (MonoBehaviour b in Live()) if (!b.m_destroyed) Invoke(b, methodName, value, value != null);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, done = true };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return co;
			}
			co.done = false;
			co.stack.Push(routine);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Host.ReportException(e); moved = false; co.stack.Clear(); }
				if (!moved)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; s_coroutines.Remove(co); }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = current as YieldInstruction;
				co.waitFrame = Time.frameCount;
				if (co.wait is WaitForSeconds w) w.until = Time.time + w.seconds;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToList())
			{
				if (co.done || co.owner.m_destroyed || !s_coroutines.Contains(co)) continue;
				if ((co.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && co.waitFrame >= Time.frameCount) continue;
				if (co.wait != null && co.wait.keepWaiting) continue;
				Step(co);
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float at) { s_destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void RunDestroys()
		{
			foreach (var d in s_destroys.Where(d => d.Value <= Time.time).ToList())
			{
				s_destroys.Remove(d);
				if (!d.Key.m_destroyed) DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }
		static void DestroyNow(Object obj, bool messages)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.Children.ToList()) DestroyNow(child.gameObject, messages);
				foreach (Component c in go.m_components.ToList()) DestroyComponent(c, messages);
				go.transform.SetParentRaw(null);
				go.m_destroyed = true;
				s_objects.Remove(go);
			}
			else if (obj is Component c)
			{
				// Destroying a Transform is silently ignored here, while Unity logs an error that
				// destroying the transform component is not permitted.
				if (c is Transform) return;
				DestroyComponent(c, messages);
				c.gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c, bool messages)
		{
			if (messages)
			{
				Sleep(c);
				if (c.m_awoken && c is MonoBehaviour m) Invoke(m, "OnDestroy", null, false);
			}
			c.m_destroyed = true;
			s_coroutines.RemoveAll(r => r.owner == c);
		}

		// ---- scenes ----
		internal static void RegisterScene(string name, int index, Action build)
		{
			s_scenesByName[name] = build;
			s_sceneNames[index] = name;
		}

		internal static void RequestLoad(object level, bool async = false)
		{
			string name = level is int i ? (s_sceneNames.TryGetValue(i, out string n) ? n : null) : (string)level;
			if (name == null || !s_scenesByName.ContainsKey(name))
			{
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			int at = Time.frameCount + (async ? 1 : 0);
			if (PendingLoad == null || at < s_loadFrame) s_loadFrame = at;
			PendingLoad = name;
		}

		internal static void LoadNow(string name)
		{
			PendingLoad = null;
			foreach (GameObject go in GameObjects())
				if (go.transform.parent == null && !go.m_keepOnLoad && !go.m_destroyed) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = s_sceneNames.Where(p => p.Value == name).Select(p => p.Key).DefaultIfEmpty(-1).First();
			Time.timeSinceLevelLoad = 0;
			using (DeferAwake()) s_scenesByName[name]();
			RunDestroys();   // an object that destroys itself in Awake is gone before any Start
			if (PendingOperation != null) { PendingOperation.isDone = true; PendingOperation = null; }
		}

		// ---- the frame ----
		internal static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();
			while (s_fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				s_fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Live()) if (b.m_started && b.m_live) Invoke(b, "FixedUpdate", null, false);
				Physics.Step(Time.fixedDeltaTime);
			}
			foreach (MonoBehaviour b in Live()) if (b.m_started && b.m_live) Invoke(b, "Update", null, false);
			RunCoroutines(false);
			foreach (MonoBehaviour b in Live()) if (b.m_started && b.m_live) Invoke(b, "LateUpdate", null, false);
			GUI.BeginPass();
			// Unity calls OnGUI at least twice a frame, for the layout and the repaint events;
			// here each script gets one call per frame.
			foreach (MonoBehaviour b in Live())
				if (b.m_started && b.m_live)
				{
					GUI.BeginCall();
					Invoke(b, "OnGUI", null, false);
				}
			RunCoroutines(true);
			// Destroy takes effect after end-of-frame coroutines, so they still see objects
			// destroyed this frame; Unity finishes destruction before rendering, which comes ahead
			// of WaitForEndOfFrame.
			RunDestroys();
			if (PendingLoad != null && Time.frameCount >= s_loadFrame) LoadNow((string)PendingLoad);
			Input.EndFrame();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var fresh = Live().Where(b => !b.m_started).ToList();
				if (fresh.Count == 0) return;
				foreach (MonoBehaviour b in fresh)
				{
					if (b.m_started || !b.m_live) continue;
					b.m_started = true;
					Invoke(b, "Start", null, false);
				}
			}
		}
	}
}
