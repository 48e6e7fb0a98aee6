// Stand-in for the Unity engine: PlayerPrefs, kept in memory and written to a file under
// Application.persistentDataPath by Save and at the end of a quit, as Unity writes them; a killed
// process writes nothing, so what was not saved is gone at the next launch (Host.Reset).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_strings;
		static Dictionary<string, int> s_ints;
		static string s_loadedFrom;

		sealed class Store
		{
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static void Load()
		{
			if (s_loadedFrom == FilePath) return;
			Store store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
			s_strings = store.Strings;
			s_ints = store.Ints;
			s_loadedFrom = FilePath;
		}

		internal static void Forget() { s_loadedFrom = null; }

		public static void Save()
		{
			if (Application.Killed) return;
			Load();
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(new Store { Strings = s_strings, Ints = s_ints }));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { Load(); return s_ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Load(); s_strings.Remove(key); s_ints[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { Load(); return s_strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Load(); s_ints.Remove(key); s_strings[key] = value; }
		public static void DeleteAll() { Load(); s_ints.Clear(); s_strings.Clear(); }
	}
}
