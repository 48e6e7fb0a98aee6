// Stand-in for the replay recorder plug-in: records the input of a round or plays one back from a file.
// record() starts, once, writing the player's input of every frame (mouse position and left button,
// touches) as a line to replay.bytes under persistentDataPath; loadFromFile(name) reads such a
// recording found under Resources and gives it back to the input, one line a frame, through the host.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class ReplayManager : MonoBehaviour
{
	static ReplayManager s_instance;
	string m_recording;
	Queue<string> m_playback;

	static ReplayManager Instance()
	{
		if (s_instance == null)
		{
			var go = new GameObject("ReplayManager");
			DontDestroyOnLoad(go);
			s_instance = go.AddComponent<ReplayManager>();
		}
		return s_instance;
	}

	public static void record()
	{
		ReplayManager replay = Instance();
		if (replay.m_recording != null) return;
		replay.m_recording = System.IO.Path.Combine(Application.persistentDataPath, "replay.bytes");
		File.WriteAllText(replay.m_recording, "");
	}

	public static void loadFromFile(string fileName)
	{
		var asset = Resources.Load(fileName.Replace(".bytes", string.Empty)) as TextAsset;
		if (asset == null) return;
		Instance().m_playback = new Queue<string>(asset.text.Split('\n').Where(l => l.Trim().Length > 0));
	}

	void Update()
	{
		if (m_recording != null) File.AppendAllText(m_recording, Capture() + "\n");
		if (m_playback != null && m_playback.Count > 0) Give(m_playback.Dequeue());
	}

	// "x y button" then "finger x y phase" for each touch.
	static string Capture()
	{
		var parts = new List<float> { Input.mousePosition.x, Input.mousePosition.y, Input.GetMouseButton(0) ? 1 : 0 };
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			parts.AddRange(new float[] { t.fingerId, t.position.x, t.position.y, (int)t.phase });
		}
		return string.Join(" ", parts.Select(p => p.ToString(CultureInfo.InvariantCulture)));
	}

	static void Give(string line)
	{
		float[] v = line.Split(' ').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
		Host.SetMouse(v[0], v[1]);
		Host.SetMouseButton(0, v[2] != 0);
		var touches = new List<Touch>();
		for (int i = 3; i + 3 < v.Length; i += 4)
			touches.Add(new Touch { fingerId = (int)v[i], position = new Vector2(v[i + 1], v[i + 2]), phase = (TouchPhase)(int)v[i + 3] });
		Host.SetTouches(touches.ToArray());
	}
}
