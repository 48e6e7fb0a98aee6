/*
 * Drives the boxing game's jack-in-the-box through the host's simulated input. OnScreen projects a
 * scene object to screen pixels with the main camera, so clicks and touches land on it. Each test
 * loads the office with the Home game type, advances frames or seconds, and reads state back
 * through the Office accessors. The first test goes from desktop clicks to Android touches, then
 * squashing and raising. The second checks where the randomizer has placed the jack.
 */
using UnityEngine;
using Xunit;

public class JackBoxTests
{
	static Vector3 OnScreen(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

	[Fact]
	public void ClicksAndTouchesOnTheJackPushItScoreAndSquashItRegrows()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Boxing");
		// Re-projected after each step because the pushed spring moves, and an old point could
		// miss it.
		Vector3 at = OnScreen(Office.JackSpring);
		Host.Click(at.x, at.y);
		Host.Frames(2);
		Assert.True(Office.JackSpring.rigidbody.velocity.z > 0);
		Assert.True(Office.Taps.SFXAudioHolder.isPlaying);
		// Each hit adds 5: the click gives 5 and the touch below brings it to 10.
		Assert.Equal(5, Office.Score.Score);

		// From here on, input is read as touches, so taps go through SetTouches instead of Click.
		Host.Platform = RuntimePlatform.Android;
		Host.RunFor(1f);
		at = OnScreen(Office.JackSpring);
		Host.SetTouches(new Touch { position = new Vector2(at.x, at.y), phase = TouchPhase.Began });
		Host.Frame();
		Assert.Equal(10, Office.Score.Score);
		// A finger held still scores once.
		at = OnScreen(Office.JackSpring);
		Host.SetTouches(new Touch { position = new Vector2(at.x, at.y), phase = TouchPhase.Stationary });
		Host.Frame();
		Assert.Equal(10, Office.Score.Score);

		Office.Jack.ScaleSmall = true;
		Host.Frame();
		Assert.Equal(0.5f, Office.Jack.BonesToAffect[0].transform.localScale.x);
		Assert.True(Office.JackSpring.rigidbody.isKinematic);
		at = OnScreen(Office.JackBounds);
		// The touch is 60 pixels above the box's projected centre, so it lands on the bounds and
		// not on the spring.
		Host.SetTouches(new Touch { position = new Vector2(at.x, at.y + 60), phase = TouchPhase.Began });
		Host.Frame();
		Assert.False(Office.Jack.ScaleSmall);
		Host.RunFor(1f);
		// Regrowing is gradual: one second after the touch, the bone is at 0.75, checked to two
		// decimals.
		Assert.Equal(0.75f, Office.Jack.BonesToAffect[0].transform.localScale.x, 2);
		Assert.False(Office.JackSpring.rigidbody.isKinematic);
		// Raising the box again puts the spring end back at its null position.
		Office.Jack.ResetPosition = true;
		Host.Frame();
		Assert.Equal(Office.Jack.NullPosition.transform.position, Office.JackSpring.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheJackMovesToARandomPositionInItsTime()
	{
		OfficeStage.Load("Home");
		Office.Menu.SendMessage("StartGameBoxing");
		Host.RunFor(8.1f);
		Vector3 jack = Office.Randomizer.Jack.transform.position;
		// Any listed position passes; the test does not fix which one is chosen.
		Assert.Contains(Office.Randomizer.Positions, p => p.transform.position == jack);
		Assert.Equal(2, Office.Randomizer.MaximumPositions);
	}
}
