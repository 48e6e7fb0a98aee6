using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 6 to 9: watering, throwing, bucket and whack-a-mole, each from its round's start.
public class OfficeGamesTests
{
	// The office's score keeper, as the scene holds it (made first, so it updates first).
	static ScoreHandler Score()
	{
		var score = Stage.Add<ScoreHandler>("ScoreHandler");
		score.gameObject.tag = "ScoreHandler";
		score.ScoreDisplay = Stage.Add<UILabel>("ScoreLabel");
		score.ScoreDisplay.gameObject.tag = "ScoreUILabel";
		score.KnockOutStars = Stage.Make("KnockOutStars");
		score.MultiplierTime = 2f;
		score.HitSounds = new[] { Stage.Clip("GUI_1") };
		score.HitVoiceEnglish = new[] { Stage.Clip("Nice") };
		score.Voice = score.gameObject.AddComponent<AudioSource>();
		score.PunchSounds = Stage.Add<AudioSource>("Punch");
		return score;
	}

	static GameObject Body(string name, Vector3 pos, int layer, bool kinematic)
	{
		GameObject go = Stage.Make(name, pos);
		go.layer = layer;
		go.AddComponent<BoxCollider>();
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = kinematic;
		return go;
	}

	static Camera MainCamera()
	{
		var cam = Stage.Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		return cam;
	}

	static WaterRay WaterScene(float strength)
	{
		WaterRay jet = null;
		Stage.Load("WrakMaster", () =>
		{
			Score();
			jet = Stage.Add<WaterRay>("Jet");
			jet.WaterStrength = strength;
			jet.WaterRayEmitter = jet.gameObject.AddComponent<ParticleEmitter>();
			jet.Tap = Stage.Make("Tap");
			jet.BubbleActiveTime = 1f;
			jet.BubbleParticles = new[] { Stage.Make("Bubbles") };
			jet.SplashParticle = Stage.Make("Splash", new Vector3(0, -50, 0));
			jet.SplashSpawnPosition = Stage.Make("SplashPos");
			jet.SplashVoice = Stage.Add<AudioSource>("SplashVoice");
			jet.SplashVocal = Stage.Clip("Splash");
		});
		return jet;
	}

	[Fact]
	public void WaterJetPushesDuckSplashesAndScoresAndDragTurnsIt()
	{
		WaterRay jet = WaterScene(4.5f);
		GameObject duck = Body("Duck", new Vector3(0, 0, -1.5f), 11, false);
		var drag = Stage.Add<WaterRayRotationDrag>("Hose");
		drag.UsesRect = true;
		jet.SendMessage("PlusWaterStream");
		Host.Frames(5);
		Assert.Equal(new Vector3(0, 5, 0), jet.WaterRayEmitter.localVelocity);
		Assert.Equal(2f, jet.RayLength);
		Assert.Equal(25f, jet.WaterForce);
		Assert.Equal(75f, jet.WaterRayEmitter.maxEmission);
		Assert.Equal(181.5f, jet.Tap.transform.localEulerAngles.y, 3);
		Assert.True(duck.rigidbody.velocity.z < 0);
		Assert.Equal(50, jet.ScoreControl.Score);
		Assert.True(jet.BubblesActive && jet.BubbleParticles[0].activeSelf);
		Assert.Equal(5, GameObject.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Splash(Clone)"));
		Assert.True(jet.SplashVoice.isPlaying);
		duck.SetActive(false);
		Host.RunFor(1f);
		Assert.False(jet.BubbleParticles[0].activeSelf);

		// Dragging inside the touch rect (x 200 to 600, y 0 to 96 on 800 x 480) turns the hose;
		// letting go snaps it back.
		Host.SetMouse(400, 50);
		Host.SetMouseButton(0, true);
		Host.SetAxis("Mouse X", 1f);
		Host.Frame();
		Quaternion turned = Quaternion.Euler(330, 0, 0) * Quaternion.Euler(0, 2, 0);
		Assert.True(turned == drag.transform.localRotation);
		Host.SetMouse(400, 300);
		Host.SetAxis("Mouse X", 1f);
		Host.Frame();
		Assert.True(turned == drag.transform.localRotation);
		Host.SetMouseButton(0, false);
		Host.Frame();
		Assert.Equal(Quaternion.Euler(330, 0, 0), drag.transform.localRotation);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void JetStrengthHasAFloorAndItsForceACap()
	{
		WaterRay jet = WaterScene(0.5f);
		Host.Frame();
		jet.SendMessage("MinusWaterStream");
		Host.Frame();
		Assert.Equal(0.1f, jet.WaterStrength);
		Assert.Equal(0.5f, jet.WaterForce, 4);
		jet.WaterStrength = 29.5f;
		for (int i = 0; i < 3; i++)
		{
			Host.Frame();
			jet.SendMessage("PlusWaterStream");
		}
		Host.Frame();
		Assert.Equal(30f, jet.WaterStrength);
		Assert.Equal(150f, jet.WaterForce);
	}

	static GameObject ThrowScene()
	{
		GameObject can = null;
		Stage.Load("WrakMaster", () =>
		{
			MainCamera().transform.position = new Vector3(0, 0, -10);
			can = Body("Can", new Vector3(0, -100, 0), 0, true);
			var thrower = Stage.Add<ThrowCanMouse>("Thrower");
			thrower.CanGO = can;
			thrower.Z = 2;
		});
		return can;
	}

	static void Press(float x, float y, bool held)
	{
		Host.SetMouse(x, y);
		Host.SetMouseButton(0, held);
		Host.Frame();
	}

	[Fact]
	public void CanFollowsThePointerAndIsThrownOnRelease()
	{
		ThrowScene();
		Press(400, 48, true);
		GameObject can = GameObject.Find("Can(Clone)");
		Assert.True(can.rigidbody.isKinematic);
		Vector3 start = can.transform.position;
		Assert.Equal(2f, start.z);
		Press(500, 80, true);
		Assert.True(can.transform.position.x > start.x && can.transform.position.y > start.y);
		Assert.True(can.rigidbody.isKinematic);
		Press(500, 80, false);
		Host.Frames(2);
		Assert.False(can.rigidbody.isKinematic);
		// 100 x Force forward and the 100 x 32 pixel drag times Force: a force of (500, 160, 500).
		Assert.Equal(10f, can.rigidbody.velocity.z, 3);
		Assert.Equal(10f, can.rigidbody.velocity.x, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CanIsThrownWhenThePointerLeavesTheArea()
	{
		ThrowScene();
		Press(100, 48, true);
		Assert.Null(GameObject.Find("Can(Clone)"));
		Press(100, 48, false);
		Press(400, 48, true);
		Press(400, 300, true);
		GameObject can = GameObject.Find("Can(Clone)");
		Assert.False(can.rigidbody.isKinematic);
		Press(400, 300, false);
		Assert.Single(GameObject.FindObjectsOfType(typeof(Transform)), t => t.name == "Can(Clone)");
	}

	static EimerControl BucketScene()
	{
		EimerControl control = null;
		Stage.Load("WrakMaster", () =>
		{
			control = Stage.Add<EimerControl>("EimerControl");
			control.EimerSpawnPosition = Stage.Make("EimerSpawn", new Vector3(0, 1, 0));
			GameObject prefab = Body("Eimer", new Vector3(0, -100, 0), 0, false);
			var push = prefab.AddComponent<EimerRandomForce>();
			push.MinimumWaitTime = push.MaximumWaittime = 5f;
			push.WaitTime = 5f;
			push.Body = prefab.rigidbody;
			control.EimerPrefabs = prefab;
		});
		return control;
	}

	[Fact]
	public void BucketSpawnsOnceAndIsPushedAlongXOrZ()
	{
		EimerControl control = BucketScene();
		control.SendMessage("SpawnEimer");
		Host.Frame();
		control.SendMessage("SpawnEimer");
		Host.Frame();
		GameObject[] buckets = GameObject.FindGameObjectsWithTag("Eimer");
		Assert.Single(buckets);
		buckets[0].GetComponent<EimerRandomForce>().WaitTime = 0f;
		Host.Frames(3);
		Vector3 v = buckets[0].rigidbody.velocity;
		Assert.True((v.x > 0 && v.z == 0) || (v.z > 0 && v.x == 0));
		Assert.Equal(5f, buckets[0].GetComponent<EimerRandomForce>().WaitTime, 1);
		control.SendMessage("ResetEimer");
		Host.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Eimer"));
	}

	[Fact]
	public void AtMostOneBucketAlsoAfterAReset()
	{
		EimerControl control = BucketScene();
		control.SendMessage("SpawnEimer");
		control.SendMessage("SpawnEimer");
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Eimer"));
		control.SendMessage("ResetEimer");
		Host.Frame();
		control.SendMessage("SpawnEimer");
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Eimer"));
		Assert.Empty(Host.Exceptions);
	}

	// The mole round's board with one mole in front of the camera (up at y 0, down at y -1).
	static WhackAMoleGameScript MoleGame()
	{
		var game = Stage.Add<WhackAMoleGameScript>("MoleControl");
		game.board = Stage.Add<MoleBoard>("MoleBoard");
		GameObject hole = Body("Mole", new Vector3(0, -1, 5), 11, true);
		game.board.moles = new[] { hole.AddComponent<Mole>() };
		game.board.popInterval = 0.5f;
		game.board.moles[0].upTime = 0.4f;
		return game;
	}

	[Fact]
	public void MoleRoundPopsMolesScoresTapsAndSavesTheHighScore()
	{
		BoxingRoundControl round = null;
		Mole mole = null;
		ScoreHandler score = null;
		Stage.Load("WrakMaster", () =>
		{
			PlayerPrefs.SetString("GameType", "Mole");
			score = Score();
			MainCamera();
			round = Stage.Add<BoxingRoundControl>("RoundControl");
			round.tag = "RoundControl";
			foreach (var f in typeof(BoxingRoundControl).GetFields())
			{
				if (f.FieldType == typeof(GameObject)) f.SetValue(round, Stage.Make(f.Name));
				if (f.FieldType == typeof(UILabel)) f.SetValue(round, Stage.Add<UILabel>(f.Name));
			}
			round.SpotAnimations = new Animation[0];
			round.ThingsToHide = new GameObject[0];
			round.StartingCountDown = 4f;
			round.RoundTime = 3f;
			round.BasePauseScript = Stage.Add<BasePauseState>("PauseState");
			round.playGameStateGO.AddComponent<BasePlayState>().m_stateID = 1;
			round.MoleControl = MoleGame();
			round.MoleBoardHandler = round.MoleControl.board;
			mole = round.MoleBoardHandler.moles[0];
			var taps = Stage.Add<TapManager>("TapManager");
			taps.SFXAudioHolder = taps.gameObject.AddComponent<AudioSource>();
			taps.RayDistance = 100f;
		});
		Host.Frame();
		round.SendMessage("ActivateRound");
		Host.RunFor(4.9f);
		for (int i = 0; i < 60 && !round.RoundIsRunning; i++) Host.Frame();
		Assert.False(round.MoleBoardHandler.m_gameOver);
		Assert.True(round.playGameStateGO.GetComponent<BasePlayState>().m_on);
		Assert.True(mole.isUp);
		Host.Click(400, 240);
		Host.Frame();
		Assert.Equal(5, score.Score);
		Host.RunFor(3f);
		Assert.True(round.RoundFinished && round.MoleBoardHandler.m_gameOver);
		Assert.Equal(5, PlayerPrefs.GetInt("HSMole"));
		Assert.Equal("5 PTS.", round.EndScore.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoardStartsOnceAndPopsNoMoleAfterGameOver()
	{
		WhackAMoleGameScript game = null;
		Stage.Load("WrakMaster", () => game = MoleGame());
		Mole mole = game.board.moles[0];
		game.board.m_gameOver = false;
		int pops = 0;
		for (int i = 0; i < 45; i++)
		{
			bool wasUp = mole.isUp;
			game.myStart();
			Host.Frame();
			if (mole.isUp && !wasUp) pops++;
		}
		Assert.Equal(2, pops);
		game.board.m_gameOver = true;
		Host.RunFor(0.5f);
		for (int i = 0; i < 60; i++)
		{
			Host.Frame();
			Assert.False(mole.isUp);
		}
		Assert.Equal(-1f, mole.transform.position.y);
	}
}
