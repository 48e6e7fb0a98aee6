// Stand-in for the Unity engine: the Android Java bridge. AndroidJavaClass and AndroidJavaObject call
// the C# stand-ins of the Java classes the code names, found by their Java class name (the C# class
// with that namespace and name, in any loaded assembly).
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly Type m_type;
		internal readonly object m_instance;

		internal AndroidJavaObject(Type type, object instance) { m_type = type; m_instance = instance; }
		public AndroidJavaObject(string className, params object[] args)
		{
			m_type = FindClass(className);
			m_instance = Activator.CreateInstance(m_type, Unwrap(args));
		}

		internal static Type FindClass(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
			return type;
		}

		static object[] Unwrap(object[] args)
		{
			return (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.m_instance : a).ToArray();
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value == null ? null : new AndroidJavaObject(value.GetType(), value));
			return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
		}

		object Invoke(string methodName, object[] args, bool isStatic)
		{
			object[] plain = Unwrap(args);
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			// Picks the first public method with this name and argument count, ignoring argument
			// types, unlike Unity, which builds a JNI signature from the arguments' types.
			MethodInfo m = m_type.GetMethods(flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == plain.Length);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + m_type.FullName + "." + methodName);
			try { return m.Invoke(isStatic ? null : m_instance, plain); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		object Read(string fieldName, bool isStatic)
		{
			BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
			FieldInfo f = m_type.GetField(fieldName, flags);
			if (f != null) return f.GetValue(isStatic ? null : m_instance);
			PropertyInfo p = m_type.GetProperty(fieldName, flags);
			if (p == null) throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
			return p.GetValue(isStatic ? null : m_instance);
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args, false)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, true); }
		public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, args, true)); }
		public T Get<T>(string fieldName) { return Wrap<T>(Read(fieldName, false)); }
		public T GetStatic<T>(string fieldName) { return Wrap<T>(Read(fieldName, true)); }
		/// <summary>
		/// Does nothing here, whereas in Unity Dispose releases the Java reference the object
		/// holds.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(FindClass(className), null) { }
	}
}
