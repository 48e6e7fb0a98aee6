/*
 * Drives the boxing mode through OfficeStage punches and checks the score text, the head and glove
 * effects, the chain multiplier and its timeout. Each test loads the Home office and starts Boxing
 * before punching, and Host.RunFor advances game time between punches.
 */
using UnityEngine;
using Xunit;

public class BoxingTests
{
	[Fact]
	public void GlovePunchesScoreAndTheEleventhChainedHitTurnsOnTheMultiplier()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Boxing");
		OfficeStage.Punch(Office.GloveLeft);
		Assert.Equal("10 PTS.", Office.Score.ScoreDisplay.text);
		Assert.True(Office.Head.AnimationToControl.IsPlaying("HeadPointEffect"));
		Assert.True(Office.Head.HitPlayer.isPlaying);
		Assert.NotNull(GameObject.Find("HitPoof(Clone)"));
		Assert.NotNull(GameObject.Find("HitStars(Clone)"));
		AudioSource glove = Office.GloveLeft.audio;
		Assert.True(glove.isPlaying);
		Assert.Contains(glove.clip, Office.GloveLeft.GetComponent<HitControler>().BoxSounds);

		// The right glove's punch must play its sound but leave the text at 10 PTS., so in these
		// tests only left-glove hits add to the score and the chain.
		OfficeStage.Punch(Office.GloveRight);
		Assert.True(Office.GloveRight.audio.isPlaying);
		Assert.Equal("10 PTS.", Office.Score.ScoreDisplay.text);

		for (int i = 0; i < 10; i++) OfficeStage.Punch(Office.GloveLeft);
		Assert.Equal(2, Office.Score.Multliplier);
		Assert.True(Office.Score.KnockOutStars.activeSelf);
		Vector3 up = Office.Score.KnockOutStars.transform.up;
		Host.RunFor(1f);
		// One second of running must have turned the knock-out stars' up vector by 90 degrees.
		Assert.Equal(90f, Vector3.Angle(up, Office.Score.KnockOutStars.transform.up), 0);
		OfficeStage.Punch(Office.GloveLeft);
		// Eleven scored hits at 10 make 110, and this twelfth counts double: 110 + 20 = 130, so a
		// one-second pause keeps the combo alive.
		Assert.Equal("130 PTS.", Office.Score.ScoreDisplay.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AHitPlaysTheTargetsOwnClip()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Boxing");
		HitAnimControl head = Office.Head;
		head.AnimationClipToPlay = new AnimationClip { name = "HeadShake" };
		head.AnimationToControl.AddClip(head.AnimationClipToPlay, "HeadShake");
		OfficeStage.Punch(Office.GloveLeft);
		Assert.True(head.AnimationToControl.IsPlaying("HeadShake"));
	}

	[Fact]
	public void APauseLongerThanMultiplierTimeResetsTheCombo()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Boxing");
		for (int i = 0; i < 11; i++) OfficeStage.Punch(Office.GloveLeft);
		Assert.Equal(2, Office.Score.Multliplier);
		// Waiting 2.1 seconds drops the multiplier back to 1; since the one-second wait above kept
		// it, the timeout lies between those two lengths.
		Host.RunFor(2.1f);
		Assert.Equal(1, Office.Score.Multliplier);
		Assert.False(Office.Score.KnockOutStars.activeSelf);
		OfficeStage.Punch(Office.GloveLeft);
		// 110 from the chain plus a single 10 for this hit at multiplier 1.
		Assert.Equal(120, Office.Score.Score);
	}
}
