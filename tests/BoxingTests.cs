using UnityEngine;
using Xunit;

public class BoxingTests
{
	static ScoreHandler ScoreScene()
	{
		ScoreHandler score = null;
		Stage.Load("WrakMaster", () =>
		{
			score = Stage.Add<ScoreHandler>("ScoreHandler");
			score.gameObject.tag = "ScoreHandler";
			score.ScoreDisplay = Stage.Add<UILabel>("ScoreLabel");
			score.KnockOutStars = Stage.Make("KnockOutStars");
			score.MultiplierTime = 2f;
			score.HitSounds = new[] { Stage.Clip("GUI_1") };
			score.HitVoiceEnglish = new[] { Stage.Clip("Nice") };
			score.Voice = score.gameObject.AddComponent<AudioSource>();
			score.PunchSounds = Stage.Add<AudioSource>("Punch");
		});
		return score;
	}

	[Fact]
	public void MultiplierTurnsOnAfterMoreThanTenChainedHits()
	{
		ScoreHandler score = ScoreScene();
		for (int i = 0; i < 11; i++)
		{
			Host.Frame();
			Assert.Equal(1, score.Multliplier);
			score.PlayerHasHit();
		}
		Host.Frame();
		Assert.Equal(2, score.Multliplier);
		Assert.True(score.KnockOutStars.activeSelf);
		Assert.Equal("0 PTS.", score.ScoreDisplay.text);
	}
}
