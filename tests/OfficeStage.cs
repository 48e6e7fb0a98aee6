using System.Reflection;
using UnityEngine;

// The office scene of the example (example/Office.cs), first loaded with the GameType it starts from.
static class OfficeStage
{
	public static void Load(string gameType)
	{
		foreach (string e in new[] { "albumChooserSucceededEvent", "photoChooserSucceededEvent" })
			typeof(EtceteraAndroidManager).GetField(e, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Stage.Load("WrakMaster", () =>
		{
			if (gameType != null) PlayerPrefs.SetString("GameType", gameType);
			gameType = null;
			Office.Build();
		});
		Host.Frame();
	}

	// From the office: a mini-game's menu button, the camera ride and the countdown, until the round runs.
	public static void Start(string game)
	{
		Office.Menu.SendMessage("StartGame" + game);
		for (int i = 0; i < 600 && !Office.Round.RoundIsRunning; i++) Host.Frame();
	}

	// The glove goes into the boss's head and back.
	public static void Punch(GameObject glove)
	{
		Vector3 back = glove.transform.position;
		glove.transform.position = new Vector3(0, 1, -0.8f);
		Host.Frames(2);
		glove.transform.position = back;
		Host.Frames(2);
	}
}
