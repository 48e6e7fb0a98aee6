// Stand-in for the Unity engine: Object, the base of everything the engine owns, with Unity's
// null semantics (a destroyed object equals null), Destroy, Instantiate and the object finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;
		internal bool m_keepOnLoad;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (o as Object); }
		public override int GetHashCode() { return GetInstanceID(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			PlayerLoop.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A component or child object marks its root here, unlike Unity, which only accepts
			// root GameObjects and components on them and logs a warning for any other.
			if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
			else if (!IsNull(target)) target.m_keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			// A null original fails here with a NullReferenceException, unlike Unity, which throws
			// an ArgumentException saying the object to instantiate is null.
			if (go == null) return original.CloneAsset();
			GameObject copy = Cloner.Clone(go);
			if (original is Component)
				return copy.GetComponents<Component>()[Array.IndexOf(go.GetComponents<Component>(), original)];
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) return original.CloneAsset();
			using (PlayerLoop.DeferAwake())
			{
				Object copy = Instantiate(original);
				Transform t = (copy as GameObject ?? ((Component)copy).gameObject).transform;
				t.position = position;
				t.rotation = rotation;
				return copy;
			}
		}

		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.name = name + "(Clone)";
			return copy;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		// As in Unity, the array is of the type asked for, so a caller may cast it to that array type.
		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = PlayerLoop.LiveObjects(false).Where(o => type.IsInstanceOfType(o)).ToArray();
			if (!typeof(Object).IsAssignableFrom(type)) return found;
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	// Copies a GameObject hierarchy as Instantiate does: every component with its serialized fields,
	// references into the original hierarchy pointing into the copy.
	static class Cloner
	{
		public static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			using (PlayerLoop.DeferAwake())
			{
				GameObject copy = CopyTree(original, null, map);
				copy.name = original.name + "(Clone)";
				foreach (var pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, (Component)pair.Value, map);
				return copy;
			}
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, parent, src.activeSelf);
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.GetComponents<Component>())
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.Children.ToList())
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool script = src is MonoBehaviour;
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					// Fields of any type are copied, and plain class instances, also inside copied
					// arrays and lists, stay shared with the original; Unity copies only
					// serializable types and gives the clone its own instances of serializable
					// classes.
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
