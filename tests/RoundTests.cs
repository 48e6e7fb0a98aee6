/*
 * Checks the boxing round's timing and scoring, and the input recorder and its playback. The first
 * test samples the countdown label each frame, keeping only changes, then punches once and runs
 * out the 10-second round. The second shows that a lower score leaves a saved high score alone and
 * that Replay resets the round state. The third records a watering round into replay.bytes and
 * plays a DuckReplay resource back during throwing.
 */
using System.Collections.Generic;
using System.IO;
using IOPath = System.IO.Path;
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void TheBoxingRoundCountsDownTimesTheRoundAndSavesTheHighScore()
	{
		OfficeStage.Load("Home");
		BoxingRoundControl round = Office.Round;
		Office.Menu.SendMessage("StartGameBoxing");
		var countdown = new List<string>();
		while (!round.RoundIsRunning)
		{
			Host.Frame();
			string text = round.CountDownLabelText.text;
			// Text is added only when it differs from the last entry, so a label shown over many
			// frames counts once.
			if (text != null && (countdown.Count == 0 || countdown[countdown.Count - 1] != text)) countdown.Add(text);
		}
		Assert.Equal(new[] { "Ready", "3", "2", "1", "Go", "" }, countdown);
		Assert.True(round.BoxingButtons.activeSelf);
		Assert.True(round.Boxer.activeSelf);
		Assert.Equal("10 sec.", round.RoundLabelTextTime.text);
		// One punch of the left glove scores 10.
		OfficeStage.Punch(Office.GloveLeft);
		Host.RunFor(5f);
		// Five seconds into the round, the label counts down from 10 to 4.
		Assert.Equal("4 sec.", round.RoundLabelTextTime.text);
		Host.RunFor(5f);
		Assert.True(round.ScoreScreen.activeSelf);
		Assert.False(round.BoxingButtons.activeSelf);
		Assert.Equal("10 PTS.", round.EndScore.text);
		Assert.Equal("10", round.HighScore.text);
		Assert.Equal(10, PlayerPrefs.GetInt("HSBox"));
		// The round starts once: after its end the timer stands still.
		Host.RunFor(1.1f);
		Assert.Equal("0 sec.", round.RoundLabelTextTime.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ALowerScoreKeepsTheHighScoreAndReplayClearsTheRound()
	{
		OfficeStage.Load("Home");
		// Set before Replay so the round reads 500 as its boxing high score.
		PlayerPrefs.SetInt("HSBox", 500);
		Office.Round.Replay();
		OfficeStage.Start("Boxing");
		OfficeStage.Punch(Office.GloveLeft);
		Host.RunFor(10f);
		Assert.Equal("10 PTS.", Office.Round.EndScore.text);
		Assert.Equal("500", Office.Round.HighScore.text);
		Assert.Equal(500, PlayerPrefs.GetInt("HSBox"));

		Office.Menu.SendMessage("Replay");
		Host.Frame();
		BoxingRoundControl round = Office.Round;
		Assert.False(round.RoundFinished || round.RoundHasStarted || round.RoundIsRunning || round.CountDown);
		Assert.False(round.ScoreScreen.activeSelf);
		Assert.False(round.ScoreObj.activeSelf);
		Assert.True(Office.CamAnimation.DoMovment);
		Assert.Equal(500, round.HighScoreValueBoxing);
		Assert.Equal(0, Office.Score.Score);
	}

	[Fact]
	public void WateringRecordsTheInputAndThrowingPlaysARecordingBack()
	{
		OfficeStage.Load("Home");
		Office.Round.RecordHand = true;
		Office.Menu.SendMessage("StartGameWatering");
		Host.RunFor(6.2f);
		Assert.True(Office.Round.WaterButtons.activeSelf);
		Host.SetMouse(120, 80);
		Host.SetMouseButton(0, true);
		Host.Frames(2);
		// The recorded line holds the pointer's x, y and the held button: 120 80 1.
		Assert.Contains("120 80 1", File.ReadAllLines(IOPath.Combine(Application.persistentDataPath, "replay.bytes")));

		OfficeStage.Load("Home");
		Directory.CreateDirectory(IOPath.Combine(Application.dataPath, "Resources"));
		File.WriteAllText(IOPath.Combine(Application.dataPath, "Resources", "DuckReplay.bytes"), "300 200 1\n310 210 0 0 310 210 0\n");
		Office.Menu.SendMessage("StartGameThrowing");
		// Waits until playback puts the mouse at x 300 from the first line; the next frame moves
		// both mouse and touch to (310, 210).
		for (int i = 0; i < 500 && Input.mousePosition.x != 300; i++) Host.Frame();
		Assert.True(Input.GetMouseButton(0));
		Assert.True(Office.Round.RoundIsRunning);
		Host.Frame();
		Assert.Equal(new Vector3(310, 210, 0), Input.mousePosition);
		Assert.Equal(new Vector2(310, 210), Input.GetTouch(0).position);
		Assert.Equal("hasPlayedDuck", PlayerPrefs.GetString("DuckReplayStatus"));
	}
}
