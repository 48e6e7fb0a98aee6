// The office scene "WrakMaster" as the host builds it for the face input, the mini-game menu, the
// round, boxing and the jack-in-the-box: the objects those scripts need, their inspector fields set
// as the scene sets them, blank placeholders for the art. The example and the tests load it.
using UnityEngine;

public static class Office
{
	public static WrackInputHandler Face;
	public static PunchMyBossMenuControl Menu;
	public static OfficeCamAnimation CamAnimation;
	public static BoxingRoundControl Round;
	public static ScoreHandler Score;
	public static TapManager Taps;
	public static Jack_Box_Control Jack;
	public static Jack_Position_Randomizer Randomizer;
	public static HitAnimControl Head;
	public static GameObject GloveLeft, GloveRight, JackSpring, JackBounds, ImagePlane, FaceHolder;

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component { return Make(name, parent).AddComponent<T>(); }

	public static AudioClip Clip(string name, float seconds = 1f) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false); }

	static Texture2D Picture(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

	static AudioSource Source(GameObject go, AudioClip clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	static MeshRenderer Paint(GameObject go, Material material)
	{
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = material;
		return renderer;
	}

	static GameObject Solid(string name, GameObject parent, Vector3 position, int layer, string tag = "Untagged")
	{
		GameObject go = Make(name, parent, position.x, position.y, position.z);
		go.AddComponent<BoxCollider>();
		go.layer = layer;
		go.tag = tag;
		return go;
	}

	public static void Build()
	{
		var faceMaterial = new Material(Shader.Find("Diffuse")) { name = "BossFace" };

		// Always there: the camera, the office ambience and the face input.
		GameObject camera = Make("Main Camera", null, 0, 1, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		AudioSource officeAmbient = Source(Make("OfficeAmbient"), Clip("OfficeAmbience", 30f));
		officeAmbient.loop = true;

		Face = Add<WrackInputHandler>("InputHandler");
		GameObject inputManager = Make("InputManager");
		Face.InputManager = inputManager;
		Face.InputHolder = Make("InputMenu", inputManager);
		Face.ChooseMenu = Make("ChooseMenu", Face.InputHolder);
		Face.HideObjects = new[] { Make("PictureButtons", Face.ChooseMenu), Make("PlaceButtons", Face.InputHolder) };
		Face.PlacingMask = Make("PlacingMask", inputManager);
		Face.FacePlaceMask = Make("FacePlaceMask", inputManager);
		ImagePlane = Make("ImagePlane", inputManager, 0, 0, 20);
		Paint(ImagePlane, new Material(Shader.Find("Unlit")) { name = "ImagePlane" });
		Face.ScalingHandler = ImagePlane.AddComponent<TBPinchToScale>();
		Face.ImagePlane = ImagePlane;
		Face.CaptrueRenderCamera = Add<Camera>("CaptureCamera", inputManager);
		Face.CaptureresWidth = Face.CaptureresHeight = 128;
		FaceHolder = Make("BossFace");
		Paint(FaceHolder, faceMaterial);
		Face.FaceSharedMaterial = FaceHolder;
		Face.StandartFaceMelter = Make("FaceMelter");
		Face.DevelopmentTexture = Picture("Development", 32, 32);
		Face.Sample1Texture = Picture("Sample1", 64, 48);
		Face.Sample2Texture = Picture("Sample2", 48, 64);
		Face.OfficeAmbientSound = officeAmbient;

		// The office: the mini-game menu, the flip chart, the games' objects and the round.
		GameObject office = Make("Office");
		Face.OfficeScene = office;
		GameObject mainLight = Make("MainLight", office);
		GameObject spots = Make("Spots", office);
		Animation spotAnimation = spots.AddComponent<Animation>();

		Menu = Add<PunchMyBossMenuControl>("Menu", office);
		Menu.OfficeScene = office;
		Menu.OfficeAmbientSound = officeAmbient;
		Menu.MainMenu = Make("MainMenu", office);
		Menu.PlaceMask = Face.PlacingMask;
		Menu.MainLigth = mainLight;
		Menu.Spots = spots;
		Menu.MeltHolder = Make("MeltHolder", office);
		Menu.FlipChart = Make("FlipChart", office, 2, 1, 2);
		Menu.FlipChartScript = Add<PageFlip>("FlipChartPage", Menu.FlipChart);
		Menu.FlipChartRenderer = Paint(Make("FlipChartSheet", Menu.FlipChart), new Material(Shader.Find("Diffuse")) { name = "FlipChart" });
		Menu.BoxingBackGround = Picture("BoxingChart", 4, 4);
		Menu.WaterSprayBackGround = Picture("WateringChart", 4, 4);
		Menu.ThrowingBackGround = Picture("ThrowingChart", 4, 4);
		Menu.EimerBackGround = Picture("EimerChart", 4, 4);
		Menu.MoleBackGround = Picture("MoleChart", 4, 4);
		Menu.FaceToTexture = FaceHolder;
		Menu.IntroAudio = Source(Make("IntroAudio", office));
		Menu.BoxingIntroSound = Clip("BoxingIntro", 2f);
		Menu.WateringIntroSound = Clip("WateringIntro", 2f);
		Menu.ThrowingIntroSound = Clip("ThrowingIntro", 2f);
		Menu.EimerIntroSound = Clip("EimerIntro", 2f);
		Menu.MoleIntroSound = Clip("MoleIntro", 2f);
		Menu.AmbientSound = Source(Make("AmbientSound", office));
		Menu.BoxingAmbientSoundRandom = new[] { Clip("BoxingCrowd1", 3f), Clip("BoxingCrowd2", 3f) };
		Menu.WateringAmbientSoundRandom = new[] { Clip("WateringAmbient1", 3f), Clip("WateringAmbient2", 3f) };
		Menu.ThrowingAmbientSoundRandom = new[] { Clip("ThrowingAmbient1", 3f), Clip("ThrowingAmbient2", 3f) };
		Menu.MoleAmbientSoundRandom = new[] { Clip("MoleAmbient1", 3f), Clip("MoleAmbient2", 3f) };
		Menu.EimerAmbientSoundRandom = new[] { Clip("EimerAmbient1", 3f), Clip("EimerAmbient2", 3f) };

		// The games' objects: boxing has the boss's head and the jack-in-the-box.
		Menu.JackBoxBoxing = Make("JackBoxBoxing", office);
		Menu.JackBoxWatering = Make("JackBoxWatering", office);
		Menu.JackboxThrowing = Make("JackBoxThrowing", office);
		Menu.JackboxEimer = Make("JackBoxEimer", office);
		Menu.Mole = Make("MoleGame", office);

		GameObject head = Solid("BossHead", Menu.JackBoxBoxing, new Vector3(0, 1, 0), 0, "HitZone");
		Paint(head, faceMaterial);
		Source(head);
		Animation headAnimation = head.AddComponent<Animation>();
		headAnimation.AddClip(new AnimationClip { name = "HeadPointEffect", length = 0.5f }, "HeadPointEffect");
		Head = head.AddComponent<HitAnimControl>();
		Head.AnimationToControl = headAnimation;
		Head.HitClipToPlay = Clip("HeadHit", 0.5f);
		Head.HitPoof = Make("HitPoof", null, 0, -100, 0);
		Head.HitPoofSpawnPosition = Make("PoofPosition", head, 0, 1.5f, -0.5f);

		Randomizer = Add<Jack_Position_Randomizer>("JackPositions", Menu.JackBoxBoxing);
		Randomizer.Positions = new[] { Make("JackLeft", Randomizer.gameObject, -3, 0, 0), Make("JackRight", Randomizer.gameObject, 3, 0, 0) };
		Randomizer.TimeToNewPositionMinimum = 4;
		Randomizer.TimeToNewPositionMaximum = 8;
		GameObject jackBox = Make("JackBox", Menu.JackBoxBoxing, 3, 0, 0);
		Randomizer.Jack = jackBox;
		jackBox.AddComponent<JackBoxingcontrol>();
		Jack = jackBox.AddComponent<Jack_Box_Control>();
		Jack.NullPosition = Make("NullPosition", jackBox, 3, 1, 0);
		JackSpring = Solid("JackSpring", jackBox, new Vector3(3, 1, 0), 11);
		Rigidbody springBody = JackSpring.AddComponent<Rigidbody>();
		springBody.useGravity = false;
		springBody.drag = 10;
		Jack.SpringEndEffector = JackSpring;
		Jack.SpringEndEffectorRigidBody = springBody;
		Jack.RigidBodysToAffect = new[] { springBody };
		Jack.BonesToAffect = new[] { Make("JackBone1", jackBox, 3, 0.3f, 0), Make("JackBone2", jackBox, 3, 0.6f, 0) };
		Jack.LastBone = Jack.BonesToAffect[1];
		Jack.Face = Make("JackFace", JackSpring, 3, 1, -0.5f);
		Paint(Jack.Face, faceMaterial);
		Jack.TOP = Make("JackTop", jackBox);
		JackBounds = Solid("JackBounds", jackBox, new Vector3(3, 1, 0), 13);
		JackBounds.transform.localScale = new Vector3(2, 3, 2);

		// The boxer's gloves: the left one scores, the right one only sounds.
		GameObject boxer = Make("Boxer", office);
		HitControler left = (GloveLeft = Solid("GloveLeft", boxer, new Vector3(-0.5f, 1, -3), 0)).AddComponent<HitControler>();
		GloveLeft.AddComponent<Rigidbody>().isKinematic = true;
		left.hitParticlePrefab = Make("HitStars", null, 0, -100, 0);
		left.GloveAudio = Source(GloveLeft);
		left.BoxSounds = new[] { Clip("Punch1", 0.3f), Clip("Punch2", 0.3f) };
		PlayHitSound right = (GloveRight = Solid("GloveRight", boxer, new Vector3(0.5f, 1, -3), 0)).AddComponent<PlayHitSound>();
		GloveRight.AddComponent<Rigidbody>().isKinematic = true;
		right.GloveAudio = Source(GloveRight);
		right.BoxSounds = new[] { Clip("Punch3", 0.3f) };

		// The score and its combo.
		Score = Add<ScoreHandler>("ScoreHandler", office);
		Score.tag = "ScoreHandler";
		Score.ScoreDisplay = Add<UILabel>("ScoreLabel", office);
		Score.ScoreDisplay.tag = "ScoreUILabel";
		Score.KnockOutStars = Make("KnockOutStars", office, 0, 2.5f, 0);
		Score.KnockOutStars.AddComponent<KnockOutStarsRotate>().SpeedMultiplier = 90;
		Score.MultiplierTime = 2f;
		Score.HitSounds = new[] { Clip("GUI_1"), Clip("GUI_2") };
		Score.HitVoiceEnglish = new[] { Clip("Nice"), Clip("Boom") };
		Score.HitVoiceGerman = new[] { Clip("Super") };
		Score.Voice = Source(Make("Voice", office));
		Score.PunchSounds = Source(Make("PunchSounds", office));

		// Taps on the jack-in-the-box.
		Taps = Add<TapManager>("TapManager", office);
		Taps.SFXAudioHolder = Source(Taps.gameObject);
		Taps.BounceSound = Clip("Bounce", 0.4f);
		Taps.Tapeffect = Make("TapEffect", null, 0, -100, 0);
		Taps.JIBControl = Jack;
		Taps.RayDistance = 100;

		// The round.
		Round = Add<BoxingRoundControl>("RoundControl", office);
		Round.tag = "RoundControl";
		Round.CountdownLabel = Make("Countdown", office);
		Round.CountDownLabelText = Round.CountdownLabel.AddComponent<UILabel>();
		Round.RoundLabelTime = Make("RoundTime", office);
		Round.RoundLabelTextTime = Round.RoundLabelTime.AddComponent<UILabel>();
		Round.RoundTime = 10;
		Round.StartingCountDown = 4;
		Round.BoxingButtons = Make("BoxingButtons", office);
		Round.WaterButtons = Make("WaterButtons", office);
		Round.DuckButtons = Make("DuckButtons", office);
		Round.EimerButtons = Make("EimerButtons", office);
		Round.MoleDisplay = Make("MoleDisplay", office);
		Round.Randomizer = Randomizer;
		Round.ScoreControl = Score;
		Round.Boxer = boxer;
		Round.WaterSpray = Make("WaterSpray", office);
		Round.Throwing = Make("Throwing", office);
		Round.Eimer = Make("Eimer", office);
		Round.Mole = Menu.Mole;
		Round.StartGongRound = Clip("Gong", 2f);
		Round.Gong = Source(Round.gameObject);
		Round.SpotAnimations = new[] { spotAnimation };
		Round.ScoreScreen = Make("ScoreScreen", office);
		Round.EndScore = Add<UILabel>("EndScore", Round.ScoreScreen);
		Round.HighScore = Add<UILabel>("HighScore", Round.ScoreScreen);
		Round.ThingsToHide = new[] { boxer };
		Round.Spots = spots;
		Round.NormalLight = mainLight;
		Round.ScoreObj = Make("ScoreFrame", office);
		Round.DuckReplayName = "DuckReplay.bytes";
		Round.WaterReplayName = "WaterReplay.bytes";
		Menu.RoundHandler = Round;

		// The camera moves from the desk to the game (or to the moles) and starts the round there.
		CamAnimation = Add<OfficeCamAnimation>("CamAnimation", office);
		CamAnimation.ObjectToMove = camera;
		CamAnimation.startMarker = Make("CamStart", office, 0, 1, -10).transform;
		CamAnimation.endMarker = Make("CamEnd", office, 0, 1, -8).transform;
		CamAnimation.MoleCamendMarker = Make("CamMole", office, 0, 4, -8).transform;
		CamAnimation.MoleCamendMarker.rotation = Quaternion.Euler(30, 0, 0);
		CamAnimation.speed = 2;
		CamAnimation.BoxingControl = Round;
		Menu.CamControl = CamAnimation;
	}
}
