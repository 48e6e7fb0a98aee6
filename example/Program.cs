// The host's part for the office scene "WrakMaster": registers the scene, sets the editor platform,
// loads it with GameType "Nix" and plays it from commands on standard input, one a line:
//   frames N | send OBJECT METHOD [ARG] | click X Y | key NAME | move OBJECT X Y Z
//   drag X Y (the pointer moves there) | press (the left button held down) | release | platform NAME
// It prints what the game logs, each label's text as it changes, and at the end, when the app quits
// (which saves PlayerPrefs), the saved high scores.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static readonly Dictionary<UILabel, string> s_shown = new Dictionary<UILabel, string>();

	static void Main()
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PunchMyBoss");
		Host.Reset(System.IO.Path.Combine(folder, "Data"), System.IO.Path.Combine(folder, "Persistent"));
		Host.Platform = RuntimePlatform.WindowsEditor;
		Host.RegisterScene("WrakMaster", 0, Office.Build);
		PlayerPrefs.SetString("GameType", "Nix");
		Host.LoadScene("WrakMaster");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			try { Run(words); }
			catch (Exception e) { Console.WriteLine("? " + line + ": " + e.Message); }
		}
		Host.Quit();
		foreach (string key in new[] { "HSBox", "HSTrow", "HSWater", "HSEimer", "HSMole" })
			Console.WriteLine("high score " + key + ": " + PlayerPrefs.GetInt(key));
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "frames":
				for (int i = int.Parse(w[1]); i > 0; i--) { Host.Frame(); ShowLabels(); }
				break;
			case "send":
				Find(w[1]).SendMessage(w[2], w.Length > 3 ? Argument(w[3]) : null);
				break;
			case "click":
				Host.Click(Number(w[1]), Number(w[2]));
				break;
			case "key":
				Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "press":
				Host.SetMouseButton(0, true);
				break;
			case "drag":
				Host.SetMouse(Number(w[1]), Number(w[2]));
				break;
			case "release":
				Host.SetMouseButton(0, false);
				break;
			case "platform":
				Host.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true);
				break;
			case "move":
				Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Argument(string s)
	{
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		if (bool.TryParse(s, out bool b)) return b;
		return s;
	}

	// An active object by name first, else an inactive one.
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name) ?? ((GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject))).FirstOrDefault(g => g.name == name);
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	static void ShowLabels()
	{
		foreach (UILabel label in (UILabel[])Resources.FindObjectsOfTypeAll(typeof(UILabel)))
		{
			if (s_shown.TryGetValue(label, out string shown) && shown == label.text) continue;
			if (shown == null && label.text == null) continue;
			s_shown[label] = label.text;
			Console.WriteLine("[" + label.name + "] " + label.text);
		}
	}
}
