// Stand-in for the Unity engine: Resources. Load reads a file under Application.dataPath/Resources
// by its name without extension, as a TextAsset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Load returns the first file matching the name with any extension, or null when the folder or
	/// file is missing.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(Application.dataPath ?? "", "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(folder)) return null;
			string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			Object[] found = PlayerLoop.LiveObjects(true).Where(o => type.IsInstanceOfType(o)).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
		public byte[] bytes { get; private set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}
}
