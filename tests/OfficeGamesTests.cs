/*
 * Plays the watering, throwing, bucket and mole games through the office scene. Each test loads it
 * with the Home game type and starts a game by its menu message, which waits until the round runs.
 * It then drives input with Pointer or Tap, advances time, and checks physics, score and the high
 * score saved under that game's key.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 6 to 9: watering, throwing, bucket and whack-a-mole, each played in the office from its menu
// button to the high score its round saves.
public class OfficeGamesTests
{
	/// <summary>
	/// Position and button are set before one frame, so a press and its position land in the same
	/// frame.
	/// </summary>
	static void Pointer(float x, float y, bool held)
	{
		Host.SetMouse(x, y);
		Host.SetMouseButton(0, held);
		Host.Frame();
	}

	[Fact]
	public void WaterJetPushesTheDuckSplashesScoresAndDraggingTurnsIt()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Watering");
		WaterRay jet = Office.Jet;
		Rigidbody duck = Office.Ducks[1];
		jet.SendMessage("PlusWaterStream");
		Host.Frames(5);
		// One PlusWaterStream and five frames later, the jet's derived settings are checked
		// together.
		Assert.Equal(new Vector3(0, 5.5f, 0), jet.WaterRayEmitter.localVelocity);
		Assert.Equal(2.2f, jet.RayLength, 4);
		Assert.Equal(27.5f, jet.WaterForce);
		Assert.Equal(82.5f, jet.WaterRayEmitter.maxEmission);
		Assert.Equal(181.5f, jet.Tap.transform.localEulerAngles.y, 3);
		// Duck 1 is pushed away along z while duck 0 stays still.
		Assert.True(duck.velocity.z > 0 && Office.Ducks[0].velocity == Vector3.zero);
		// Five frames of spraying give 50 points and five splash clones.
		Assert.Equal(50, Office.Score.Score);
		Assert.True(jet.BubblesActive && jet.BubbleParticles[0].activeSelf);
		Assert.Equal(5, GameObject.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Splash(Clone)"));
		Assert.True(jet.SplashVoice.isPlaying);

		// The pointer pressed in the touch area (x 200 to 600, y 0 to 96) and dragged left turns the
		// jet onto the left duck; letting go snaps it back.
		Pointer(400, 40, false);
		Pointer(400, 40, true);
		// Ten steps of 10 pixels carry the pointer left to x 300 while it is held.
		for (int x = 390; x >= 300; x -= 10) Pointer(x, 40, true);
		Assert.True(jet.transform.TransformDirection(-Vector3.forward).x < -0.3f);
		Host.Frames(5);
		Assert.True(Office.Ducks[0].velocity.z > 0);
		Pointer(300, 40, false);
		// On the release frame, the jet snaps back to its rest rotation of 330 about x.
		Assert.Equal(Quaternion.Euler(330, 0, 0), jet.transform.localRotation);
		Host.RunFor(10f);
		// Ten seconds end the round, and the final score is saved under HSWater.
		Assert.True(Office.Round.RoundFinished);
		Assert.Equal(Office.Score.Score, PlayerPrefs.GetInt("HSWater"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void JetStrengthHasAFloorAndItsForceACap()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Watering");
		WaterRay jet = Office.Jet;
		jet.WaterStrength = 0.5f;
		Host.Frame();
		jet.SendMessage("MinusWaterStream");
		Host.Frame();
		// Starting from 0.5, one MinusWaterStream lands on the 0.1 floor. The expected force is
		// five times the strength here and at the top.
		Assert.Equal(0.1f, jet.WaterStrength);
		Assert.Equal(0.5f, jet.WaterForce, 4);
		jet.WaterStrength = 29.5f;
		// Three presses from 29.5 would pass 30, but the strength stops at 30 and the force at
		// 150.
		for (int i = 0; i < 3; i++)
		{
			Host.Frame();
			jet.SendMessage("PlusWaterStream");
		}
		Host.Frame();
		Assert.Equal(30f, jet.WaterStrength);
		Assert.Equal(150f, jet.WaterForce);
	}

	[Fact]
	public void ACanFollowsThePointerAndAThrowOnReleaseHitsTheBoss()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Throwing");
		Pointer(400, 10, false);
		// A press low in the screen spawns a kinematic can at z -6 that follows the pointer upward
		// while held.
		Pointer(400, 10, true);
		GameObject can = GameObject.Find("Can(Clone)");
		Assert.True(can.rigidbody.isKinematic);
		Vector3 start = can.transform.position;
		Assert.Equal(-6f, start.z);
		Pointer(400, 40, true);
		Assert.True(can.transform.position.y > start.y && can.rigidbody.isKinematic);
		Pointer(400, 40, false);
		Host.Frames(2);
		// Two frames after release the can is dynamic and flying.
		Assert.False(can.rigidbody.isKinematic);
		// 100 x Force forward and the 30 pixel drag times Force: a force of (0, 150, 500).
		Assert.Equal(10f, can.rigidbody.velocity.z, 3);
		Host.RunFor(1f);
		// One second later the can has hit the boss: 10 points, and the head effect plays.
		Assert.Equal(10, Office.Score.Score);
		Assert.True(Office.ThrowTarget.AnimationToControl.IsPlaying("HeadPointEffect"));
		Host.RunFor(10f);
		Assert.Equal(10, PlayerPrefs.GetInt("HSTrow"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CanIsThrownWhenThePointerLeavesTheArea()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Throwing");
		// x 100 lies outside the press area, so no can appears.
		Pointer(100, 48, true);
		Assert.Null(GameObject.Find("Can(Clone)"));
		Pointer(400, 48, false);
		Pointer(400, 48, true);
		// Moving out of the area to y 300 throws the can while the button is still held.
		Pointer(400, 300, true);
		GameObject can = GameObject.Find("Can(Clone)");
		Assert.False(can.rigidbody.isKinematic);
		Pointer(400, 300, false);
		// Releasing afterwards spawns no second can.
		Assert.Single(GameObject.FindObjectsOfType(typeof(Transform)), t => t.name == "Can(Clone)");
	}

	[Fact]
	public void OneBucketAtATimeFallsOnTheBossPushedAlongXOrZ()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Eimer");
		// Two SpawnEimer messages one frame apart still leave a single tagged bucket.
		Office.Bucket.SendMessage("SpawnEimer");
		Host.Frame();
		Office.Bucket.SendMessage("SpawnEimer");
		Host.RunFor(0.4f);
		GameObject bucket = GameObject.FindGameObjectsWithTag("Eimer").Single();
		Vector3 v = bucket.rigidbody.velocity;
		// The bucket's velocity lies along exactly one of x and z.
		Assert.True((v.x > 0 && v.z == 0) || (v.z > 0 && v.x == 0));
		Host.RunFor(0.6f);
		Assert.Equal(10, Office.Score.Score);
		// ResetEimer removes the tagged bucket within a frame.
		Office.Bucket.SendMessage("ResetEimer");
		Host.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Eimer"));
		Host.RunFor(10f);
		Assert.Equal(10, PlayerPrefs.GetInt("HSEimer"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AtMostOneBucketAlsoAfterAReset()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Eimer");
		Office.Bucket.SendMessage("SpawnEimer");
		// Two spawns in the same frame, and a spawn after a reset, each leave one bucket.
		Office.Bucket.SendMessage("SpawnEimer");
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Eimer"));
		Office.Bucket.SendMessage("ResetEimer");
		Host.Frame();
		Office.Bucket.SendMessage("SpawnEimer");
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Eimer"));
		Assert.Empty(Host.Exceptions);
	}

	static void Tap(Mole mole)
	{
		// Clicks the mole's projected screen point and allows two frames for the hit to count.
		Vector3 at = Camera.main.WorldToScreenPoint(mole.transform.position);
		Host.Click(at.x, at.y);
		Host.Frames(2);
	}

	[Fact]
	public void MolesPopWhileTheRoundRunsATapOnOneUpScoresAndTheEndSavesTheHighScore()
	{
		OfficeStage.Load("Home");
		OfficeStage.Start("Mole");
		Assert.False(Office.Moles.m_gameOver);
		Assert.True(Office.Round.playGameStateGO.GetComponent<BasePlayState>().m_on);
		Host.Frame();
		// Single requires exactly one mole up on the first frame of the round.
		Tap(Office.Moles.moles.Single(m => m.isUp));
		Assert.Equal(5, Office.Score.Score);
		// A mole that is down can't be tapped.
		Tap(Office.Moles.moles.First(m => !m.isUp));
		Assert.Equal(5, Office.Score.Score);
		// The tap on a down mole added nothing; after 10 s the round has ended, and 5 is saved as
		// HSMole.
		Host.RunFor(10f);
		Assert.True(Office.Round.RoundFinished && Office.Moles.m_gameOver);
		Assert.Equal(5, PlayerPrefs.GetInt("HSMole"));
		Assert.Equal("5 PTS.", Office.Round.EndScore.text);
		// After the round no mole comes up.
		Host.RunFor(2f);
		Assert.DoesNotContain(Office.Moles.moles, m => m.isUp);
		Assert.Empty(Host.Exceptions);
	}
}
