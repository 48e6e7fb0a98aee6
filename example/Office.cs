// The office scene "WrakMaster" as the host builds it for the face input, the mini-game menu, the
// round and each mini-game (boxing with the jack-in-the-box, watering, throwing, the bucket, the
// moles, the face melt): the objects those scripts need, their inspector fields set as the scene sets
// them, blank placeholders for the art. Prefabs lie under the inactive object "Prefabs", as assets
// outside the scene; the face material is an asset too, made once and kept across loads. The example
// and the tests load it.
using UnityEngine;

/// <summary>
/// After Build, the static fields point at that load's components, and each later Build overwrites
/// them. Only s_faceMaterial carries over between loads.
/// </summary>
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
	public static WaterRay Jet;
	public static Rigidbody[] Ducks;
	public static HitAnimControl ThrowTarget;
	public static EimerControl Bucket;
	public static MoleBoard Moles;
	public static QualatraFaceMelt MeltWrap;
	public static FaceMelt Melt;
	/// <summary>
	/// One material shared by the boss face holder, the jack's face, every Target, the moles and
	/// the melt face. A texture put on it shows on all of them.
	/// </summary>
	static Material s_faceMaterial;

	/// <summary>
	/// The parent is set before the position, so x, y and z are world coordinates, not offsets.
	/// Make("JackFace", JackSpring, 3, 1, -0.5f) lands at (3, 1, -0.5) wherever JackSpring is.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each component gets its own new object, placed at the world origin whatever its parent's
	/// place.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component { return Make(name, parent).AddComponent<T>(); }

	/// <summary>
	/// The clip is silent, with one channel at 1000 samples a second, so the sample count is
	/// seconds times 1000: Clip("Gong", 2f) is 2000 samples. The int cast drops fractions of a
	/// millisecond.
	/// </summary>
	public static AudioClip Clip(string name, float seconds = 1f) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false, false); }

	/// <summary>
	/// A blank texture named so it can be told apart from the others.
	/// </summary>
	static Texture2D Picture(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

	/// <summary>
	/// With no clip given, the source starts empty.
	/// </summary>
	static AudioSource Source(GameObject go, AudioClip clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	/// <summary>
	/// sharedMaterial assigns the material itself, so every renderer painted with one material
	/// shares it rather than holding its own copy.
	/// </summary>
	static MeshRenderer Paint(GameObject go, Material material)
	{
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = material;
		return renderer;
	}

	/// <summary>
	/// The box collider keeps its default size, so callers size the hit volume through localScale,
	/// as Hitter, JackBounds and the throw target do.
	/// </summary>
	static GameObject Solid(string name, GameObject parent, Vector3 position, int layer, string tag = "Untagged")
	{
		GameObject go = Make(name, parent, position.x, position.y, position.z);
		go.AddComponent<BoxCollider>();
		go.layer = layer;
		go.tag = tag;
		return go;
	}

	// A target of the boss's face, tagged "HitZone": a hit plays its effect, poof and sound.
	static HitAnimControl Target(string name, GameObject parent, Vector3 position, GameObject poof)
	{
		// Layer 0 with the HitZone tag is what the hitters score on.
		GameObject target = Solid(name, parent, position, 0, "HitZone");
		Paint(target, s_faceMaterial);
		Source(target);
		Animation animation = target.AddComponent<Animation>();
		// An empty 0.5 s clip stands in for the effect. It is registered under its own name so the
		// Animation can play it by that name.
		AnimationClip effect = new AnimationClip { name = "HeadPointEffect", length = 0.5f };
		animation.AddClip(effect, effect.name);
		HitAnimControl hit = target.AddComponent<HitAnimControl>();
		hit.AnimationToControl = animation;
		hit.AnimationClipToPlay = effect;
		// The sound is named after the target: "BossHead" gives "BossHeadHit", 500 samples long.
		hit.HitClipToPlay = Clip(name + "Hit", 0.5f);
		hit.HitPoof = poof;
		// The world position is 1.5 above the target and 0.5 toward the camera: for BossHead at
		// (0, 1, 0) it is (0, 2.5, -0.5).
		hit.HitPoofSpawnPosition = Make(name + "PoofPosition", target, position.x, position.y + 1.5f, position.z - 0.5f);
		return hit;
	}

	// What scores on touching a HitZone, as the gloves do: a thrown can or a falling bucket.
	static GameObject Hitter(string name, GameObject parent, float size, GameObject stars, params AudioClip[] sounds)
	{
		// It is made at the origin, and both callers parent it under the inactive Prefabs, so it
		// serves as a template.
		GameObject go = Solid(name, parent, Vector3.zero, 0);
		// The scale sizes the collider too: 0.3 for the can, 0.6 for the bucket.
		go.transform.localScale = Vector3.one * size;
		// This body is left with gravity and not kinematic, unlike the gloves, so the physics
		// moves it.
		go.AddComponent<Rigidbody>();
		HitControler hitter = go.AddComponent<HitControler>();
		hitter.hitParticlePrefab = stars;
		hitter.GloveAudio = Source(go);
		hitter.BoxSounds = sounds;
		return go;
	}

	public static void Build()
	{
		// The material is made only on the first Build, so a face texture put on it survives a
		// reload of the scene.
		if (s_faceMaterial == null) s_faceMaterial = new Material(Shader.Find("Diffuse")) { name = "BossFace" };
		Material faceMaterial = s_faceMaterial;
		GameObject prefabs = Make("Prefabs");
		// Deactivated at once, so everything parented below is inactive in the hierarchy.
		// Program's find falls back to inactive objects to reach them.
		prefabs.SetActive(false);

		// Always there: the camera, the office ambience and the face input.
		GameObject camera = Make("Main Camera", null, 0, 1, -10);
		// The tag makes this Camera.main, which Drag uses for its rays and screen conversions.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// The 30 s ambience loops. Face and Menu both receive this same source.
		AudioSource officeAmbient = Source(Make("OfficeAmbient"), Clip("OfficeAmbience", 30f));
		officeAmbient.loop = true;

		Face = Add<WrackInputHandler>("InputHandler");
		GameObject inputManager = Make("InputManager");
		Face.InputManager = inputManager;
		// The input menu hangs under InputManager, and ChooseMenu under the input menu. The two
		// hidden groups sit at those two levels.
		Face.InputHolder = Make("InputMenu", inputManager);
		Face.ChooseMenu = Make("ChooseMenu", Face.InputHolder);
		Face.HideObjects = new[] { Make("PictureButtons", Face.ChooseMenu), Make("PlaceButtons", Face.InputHolder) };
		Face.PlacingMask = Make("PlacingMask", inputManager);
		Face.FacePlaceMask = Make("FacePlaceMask", inputManager);
		// The plane sits at z 20, thirty units in front of the camera at z -10.
		ImagePlane = Make("ImagePlane", inputManager, 0, 0, 20);
		Paint(ImagePlane, new Material(Shader.Find("Unlit")) { name = "ImagePlane" });
		Face.ScalingHandler = ImagePlane.AddComponent<TBPinchToScale>();
		Face.ImagePlane = ImagePlane;
		Face.CaptrueRenderCamera = Add<Camera>("CaptureCamera", inputManager);
		// The capture is a 128 square, the same size MeltEditor gives the melt capture.
		Face.CaptureresWidth = Face.CaptureresHeight = 128;
		FaceHolder = Make("BossFace");
		Paint(FaceHolder, faceMaterial);
		// This field takes the BossFace object, whose renderer carries the shared material, not
		// the material itself. Menu.FaceToTexture gets the same object.
		Face.FaceSharedMaterial = FaceHolder;
		GameObject meltHolder = Make("MeltHolder");
		// The melt holder is filled by MeltEditor at the end of Build and is also handed to Menu.
		// It and BossFace sit outside Office, so turning the office off leaves them on.
		Face.StandartFaceMelter = meltHolder;
		Face.DevelopmentTexture = Picture("Development", 32, 32);
		Face.Sample1Texture = Picture("Sample1", 64, 48);
		Face.Sample2Texture = Picture("Sample2", 48, 64);
		Face.OfficeAmbientSound = officeAmbient;

		// The office: the mini-game menu, the flip chart, the games' objects and the round.
		GameObject office = Make("Office");
		// The menu, round and game objects hang below this root, so switching it off takes them
		// all with it.
		Face.OfficeScene = office;
		GameObject mainLight = Make("MainLight", office);
		GameObject spots = Make("Spots", office);
		// This one Animation is shared: Round plays it through SpotAnimations, and both Menu and
		// Round get the Spots object.
		Animation spotAnimation = spots.AddComponent<Animation>();

		Menu = Add<PunchMyBossMenuControl>("Menu", office);
		Menu.OfficeScene = office;
		Menu.OfficeAmbientSound = officeAmbient;
		Menu.MainMenu = Make("MainMenu", office);
		// Menu reuses the input's placing mask object rather than its own.
		Menu.PlaceMask = Face.PlacingMask;
		Menu.MainLigth = mainLight;
		Menu.Spots = spots;
		Menu.MeltHolder = meltHolder;
		Menu.FlipChart = Make("FlipChart", office, 2, 1, 2);
		// Created by Add, the page sits at the world origin under the chart, not at the chart's
		// (2, 1, 2).
		Menu.FlipChartScript = Add<PageFlip>("FlipChartPage", Menu.FlipChart);
		// The flip chart gets its own material, separate from the face one.
		Menu.FlipChartRenderer = Paint(Make("FlipChartSheet", Menu.FlipChart), new Material(Shader.Find("Diffuse")) { name = "FlipChart" });
		// There are five 4×4 chart textures, one per mini-game, matching the intro clips and
		// ambient arrays below.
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
		// Each game has two 3 s ambient clips, 3000 samples each.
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

		// A single poof template under Prefabs serves all three targets.
		GameObject poof = Make("HitPoof", prefabs);
		Head = Target("BossHead", Menu.JackBoxBoxing, new Vector3(0, 1, 0), poof);

		Randomizer = Add<Jack_Position_Randomizer>("JackPositions", Menu.JackBoxBoxing);
		// Two positions at x -3 and x 3. The jack is built at x 3, that is, at JackRight.
		Randomizer.Positions = new[] { Make("JackLeft", Randomizer.gameObject, -3, 0, 0), Make("JackRight", Randomizer.gameObject, 3, 0, 0) };
		Randomizer.TimeToNewPositionMinimum = 4;
		// The time to the next position is bounded by 4 and 8.
		Randomizer.TimeToNewPositionMaximum = 8;
		GameObject jackBox = Make("JackBox", Menu.JackBoxBoxing, 3, 0, 0);
		Randomizer.Jack = jackBox;
		jackBox.AddComponent<JackBoxingcontrol>();
		Jack = jackBox.AddComponent<Jack_Box_Control>();
		// NullPosition matches the spring's starting point (3, 1, 0).
		Jack.NullPosition = Make("NullPosition", jackBox, 3, 1, 0);
		JackSpring = Solid("JackSpring", jackBox, new Vector3(3, 1, 0), 11);
		Rigidbody springBody = JackSpring.AddComponent<Rigidbody>();
		// Without gravity and with a drag of 10, the spring body slows down quickly once pushed.
		springBody.useGravity = false;
		springBody.drag = 10;
		Jack.SpringEndEffector = JackSpring;
		Jack.SpringEndEffectorRigidBody = springBody;
		Jack.RigidBodysToAffect = new[] { springBody };
		Jack.BonesToAffect = new[] { Make("JackBone1", jackBox, 3, 0.3f, 0), Make("JackBone2", jackBox, 3, 0.6f, 0) };
		// The last bone is the upper one, at height 0.6 (index 1).
		Jack.LastBone = Jack.BonesToAffect[1];
		// The face rides on the spring, half a unit toward the camera, and wears the boss face
		// material.
		Jack.Face = Make("JackFace", JackSpring, 3, 1, -0.5f);
		Paint(Jack.Face, faceMaterial);
		Jack.TOP = Make("JackTop", jackBox);
		JackBounds = Solid("JackBounds", jackBox, new Vector3(3, 1, 0), 13);
		// The bounds on layer 13 form a 2 × 3 × 2 box around the spring's point.
		JackBounds.transform.localScale = new Vector3(2, 3, 2);

		// The boxer's gloves: the left one scores, the right one only sounds.
		GameObject boxer = Make("Boxer", office);
		// The parenthesized assignment stores the glove in its static field and adds the component
		// in one expression.
		HitControler left = (GloveLeft = Solid("GloveLeft", boxer, new Vector3(-0.5f, 1, -3), 0)).AddComponent<HitControler>();
		// The glove is kinematic, so physics does not push it, and it moves only when placed, as
		// Program's move command does.
		GloveLeft.AddComponent<Rigidbody>().isKinematic = true;
		GameObject stars = Make("HitStars", prefabs);
		left.hitParticlePrefab = stars;
		left.GloveAudio = Source(GloveLeft);
		left.BoxSounds = new[] { Clip("Punch1", 0.3f), Clip("Punch2", 0.3f) };
		// The right glove only plays its single punch clip and carries no particle template.
		PlayHitSound right = (GloveRight = Solid("GloveRight", boxer, new Vector3(0.5f, 1, -3), 0)).AddComponent<PlayHitSound>();
		GloveRight.AddComponent<Rigidbody>().isKinematic = true;
		right.GloveAudio = Source(GloveRight);
		right.BoxSounds = new[] { Clip("Punch3", 0.3f) };

		// The score and its combo.
		Score = Add<ScoreHandler>("ScoreHandler", office);
		// Component.tag writes the tag of the component's GameObject, so the ScoreHandler object
		// itself carries "ScoreHandler".
		Score.tag = "ScoreHandler";
		Score.ScoreDisplay = Add<UILabel>("ScoreLabel", office);
		Score.ScoreDisplay.tag = "ScoreUILabel";
		Score.KnockOutStars = Make("KnockOutStars", office, 0, 2.5f, 0);
		// The stars hover 2.5 units up and spin with a speed multiplier of 90.
		Score.KnockOutStars.AddComponent<KnockOutStarsRotate>().SpeedMultiplier = 90;
		Score.MultiplierTime = 2f;
		Score.HitSounds = new[] { Clip("GUI_1"), Clip("GUI_2") };
		Score.HitVoiceEnglish = new[] { Clip("Nice"), Clip("Boom") };
		Score.HitVoiceGerman = new[] { Clip("Super") };
		Score.Voice = Source(Make("Voice", office));
		Score.PunchSounds = Source(Make("PunchSounds", office));

		// Taps on the jack-in-the-box.
		Taps = Add<TapManager>("TapManager", office);
		// The tap sounds play from a source on the TapManager object itself.
		Taps.SFXAudioHolder = Source(Taps.gameObject);
		Taps.BounceSound = Clip("Bounce", 0.4f);
		Taps.Tapeffect = Make("TapEffect", prefabs);
		// Taps drive the same Jack_Box_Control that the randomizer's jack carries.
		Taps.JIBControl = Jack;
		Taps.RayDistance = 100;

		// The round.
		Round = Add<BoxingRoundControl>("RoundControl", office);
		Round.tag = "RoundControl";
		Round.CountdownLabel = Make("Countdown", office);
		// The label text lives in a UILabel on the Countdown object. Program prints every change
		// of it under that name.
		Round.CountDownLabelText = Round.CountdownLabel.AddComponent<UILabel>();
		Round.RoundLabelTime = Make("RoundTime", office);
		Round.RoundLabelTextTime = Round.RoundLabelTime.AddComponent<UILabel>();
		// The round lasts 10 and counts down from 4 before it starts.
		Round.RoundTime = 10;
		Round.StartingCountDown = 4;
		Round.BoxingButtons = Make("BoxingButtons", office);
		Round.WaterButtons = Make("WaterButtons", office);
		Round.DuckButtons = Make("DuckButtons", office);
		// DuckButtons, MoleDisplay and Eimer start inactive. The other button groups, WaterSpray
		// and Throwing start active, so components under Eimer wait until it is turned on.
		Round.DuckButtons.SetActive(false);
		Round.EimerButtons = Make("EimerButtons", office);
		Round.MoleDisplay = Make("MoleDisplay", office);
		Round.MoleDisplay.SetActive(false);
		Round.Randomizer = Randomizer;
		Round.ScoreControl = Score;
		Round.Boxer = boxer;
		Round.WaterSpray = Make("WaterSpray", office);
		Round.Throwing = Make("Throwing", office);
		Round.Eimer = Make("Eimer", office);
		Round.Eimer.SetActive(false);
		Round.Mole = Menu.Mole;
		Round.StartGongRound = Clip("Gong", 2f);
		Round.Gong = Source(Round.gameObject);
		// This is the same Animation that sits on Spots.
		Round.SpotAnimations = new[] { spotAnimation };
		Round.ScoreScreen = Make("ScoreScreen", office);
		Round.EndScore = Add<UILabel>("EndScore", Round.ScoreScreen);
		Round.HighScore = Add<UILabel>("HighScore", Round.ScoreScreen);
		// Only the boxer is listed to hide.
		Round.ThingsToHide = new[] { boxer };
		Round.Spots = spots;
		Round.NormalLight = mainLight;
		Round.ScoreObj = Make("ScoreFrame", office);
		Round.DuckReplayName = "DuckReplay.bytes";
		Round.WaterReplayName = "WaterReplay.bytes";
		// Menu reaches the round through this reference, which is set only after the round is
		// fully wired.
		Menu.RoundHandler = Round;

		// The camera moves from the desk to the game (or to the moles) and starts the round there.
		CamAnimation = Add<OfficeCamAnimation>("CamAnimation", office);
		CamAnimation.ObjectToMove = camera;
		// The start marker matches the camera's own place, so the move begins where the camera
		// sits. The end marker is two units nearer the desk.
		CamAnimation.startMarker = Make("CamStart", office, 0, 1, -10).transform;
		CamAnimation.endMarker = Make("CamEnd", office, 0, 1, -8).transform;
		CamAnimation.MoleCamendMarker = Make("CamMole", office, 0, 4, -8).transform;
		// The mole view is 3 units higher and pitched 30° down toward the mole board.
		CamAnimation.MoleCamendMarker.rotation = Quaternion.Euler(30, 0, 0);
		CamAnimation.speed = 2;
		CamAnimation.BoxingControl = Round;
		Menu.CamControl = CamAnimation;

		// The helpers read Menu, Round and the prefab templates set above, so they must run after
		// those assignments. MeltEditor runs last, on the holder already given to Face and Menu.
		Watering(prefabs);
		Throwing(prefabs, poof, stars);
		Buckets(prefabs, poof, stars);
		MoleRound();
		MeltEditor(meltHolder, faceMaterial);
	}

	// Watering: the round turns on the hose, whose jet (down and away from the camera, 2 units long
	// at strength 5) pushes the floating ducks of the menu's pond and scores while it is on one.
	static void Watering(GameObject prefabs)
	{
		Ducks = new Rigidbody[3];
		for (int i = 0; i < 3; i++)
		{
			// The ducks sit at x -1, 0 and 1, on layer 11, near z -4.6 where the bubbles and
			// splash are placed.
			Ducks[i] = Solid("Duck" + (i + 1), Menu.JackBoxWatering, new Vector3(i - 1, 0.2f, -4.6f), 11).AddComponent<Rigidbody>();
			Ducks[i].useGravity = false;
			// Without gravity and with a drag of 20, a duck drifts only while the jet pushes it.
			Ducks[i].drag = 20;
		}
		// WaterSpray turns before the hose is made, so the hose's world position (0, 1, -6) is
		// unaffected. The hose's 330° local pitch below is relative to this 180° yaw.
		Round.WaterSpray.transform.rotation = Quaternion.Euler(0, 180, 0);
		Jet = Make("Hose", Round.WaterSpray, 0, 1, -6).AddComponent<WaterRay>();
		Jet.transform.localRotation = Quaternion.Euler(330, 0, 0);
		Jet.WaterRayEmitter = Jet.gameObject.AddComponent<ParticleEmitter>();
		Jet.WaterStrength = 5;
		Jet.BubbleActiveTime = 1;
		Jet.BubbleParticles = new[] { Make("Bubbles", Jet.gameObject, 0, 0.2f, -4.5f) };
		Jet.SplashParticle = Make("Splash", prefabs);
		Jet.SplashSpawnPosition = Make("SplashPosition", Round.WaterSpray, 0, 0.5f, -4.5f);
		Jet.SplashVoice = Source(Make("SplashVoice", Round.WaterSpray));
		Jet.SplashVocal = Clip("Splash");
		// The tap sits half a unit above the hose.
		Jet.Tap = Make("Tap", Round.WaterSpray, 0, 1.5f, -6);
		WaterRayRotationDrag hose = Jet.gameObject.AddComponent<WaterRayRotationDrag>();
		hose.UsesRect = true;
		// This touch area texture is separate from the throwing one.
		hose.touchAreaTexture = Picture("TouchArea", 4, 4);
	}

	// Throwing: a press in the touch area takes a can from the prefab, a throw that reaches the
	// boss's cardboard figure scores as a punch does.
	static void Throwing(GameObject prefabs, GameObject poof, GameObject stars)
	{
		ThrowTarget = Target("BossFigure", Menu.JackboxThrowing, new Vector3(0, 1, 0), poof);
		// The collider scales with the figure, making a flat 1.5 × 2 × 0.3 board.
		ThrowTarget.transform.localScale = new Vector3(1.5f, 2, 0.3f);
		ThrowCanMouse thrower = Add<ThrowCanMouse>("CanThrower", Round.Throwing);
		// The can template sits under the inactive Prefabs with one hit clip.
		thrower.CanGO = Hitter("Can", prefabs, 0.3f, stars, Clip("CanHit", 0.3f));
		// The can thrower works at Z -6.
		thrower.Z = -6;
		thrower.touchAreaTexture = Picture("TouchArea", 4, 4);
	}

	// The bucket: each SpawnEimer drops a bucket above the boss, pushed aside at random as it falls.
	static void Buckets(GameObject prefabs, GameObject poof, GameObject stars)
	{
		// This target is kept in no static field, unlike Head and ThrowTarget.
		Target("BossUnderBucket", Menu.JackboxEimer, new Vector3(0, 1, 0), poof);
		GameObject bucket = Hitter("Eimer", prefabs, 0.6f, stars, Clip("BucketHit", 0.4f));
		// The bucket weighs 20, far more than the default unit mass of the can.
		bucket.rigidbody.mass = 20;
		EimerRandomForce push = bucket.AddComponent<EimerRandomForce>();
		push.Body = bucket.rigidbody;
		// The first wait equals the 0.3 minimum, with a maximum of 0.6.
		push.WaitTime = push.MinimumWaitTime = 0.3f;
		push.MaximumWaittime = 0.6f;
		Bucket = Add<EimerControl>("EimerControl", Round.Eimer);
		Bucket.EimerPrefabs = bucket;
		// The spawn point is off-centre by -0.3 in x and z, 2.5 units above the target's centre.
		Bucket.EimerSpawnPosition = Make("EimerSpawn", Round.Eimer, -0.3f, 3.5f, -0.3f);
	}

	// The moles, in front of the mole camera: up at y 0, down at y -1. The round runs the board
	// through the mole game's play state.
	static void MoleRound()
	{
		Moles = Add<MoleBoard>("MoleBoard", Menu.Mole);
		Moles.moles = new Mole[3];
		for (int i = 0; i < 3; i++)
		{
			// The moles sit at x 2i - 2, that is -2, 0 and 2, on layer 11, a unit nearer the
			// camera than the origin.
			GameObject hole = Solid("Mole" + (i + 1), Moles.gameObject, new Vector3(2f * i - 2f, -1, -1), 11);
			// The mole bodies are kinematic, so physics does not move them.
			hole.AddComponent<Rigidbody>().isKinematic = true;
			Paint(hole, s_faceMaterial);
			Moles.moles[i] = hole.AddComponent<Mole>();
			Moles.moles[i].upTime = 1.5f;
		}
		Round.MoleBoardHandler = Moles;
		Round.MoleControl = Add<WhackAMoleGameScript>("MoleControl", Menu.Mole);
		Round.MoleControl.board = Moles;
		Round.BasePauseScript = Add<BasePauseState>("PauseState", Menu.Mole);
		// BaseGameManager.pauseGame finds these states by type and enters their m_stateID, so
		// pausing enters state 3 and unpausing state 1.
		Round.BasePauseScript.m_stateID = 3;
		BasePlayState play = Add<BasePlayState>("PlayState", Menu.Mole);
		play.m_stateID = 1;
		// Round gets the play state's GameObject, not the component.
		Round.playGameStateGO = play.gameObject;
	}

	// The face melt editor, outside the office (StartGameMelt turns the office off): the boss's face
	// ten units in front of the desk camera, with the feature handles that drag and scale its parts.
	// The photo booth's scene holds the same editor.
	public static void MeltEditor(GameObject holder, Material faceMaterial)
	{
		// There are three parallel arrays of eight, where index i pairs a handle name, a child
		// name and an (x, y) place.
		string[] handles = { "ForHead", "REye", "LEye", "Nose", "Mouth_R_", "Mouth_L_", "Mouth", "Kinn" };
		string[] children = { "ChildForHead", "ChildREye", "ChildLEye", "ChildN", "ChildMR", "ChildML", "ChildM", "ChildK" };
		Vector2[] places = { new Vector2(0, 3.2f), new Vector2(-1.2f, 2), new Vector2(1.2f, 2), new Vector2(0, 1),
			new Vector2(-1.2f, 0), new Vector2(1.2f, 0), new Vector2(0, -0.2f), new Vector2(0, -1.2f) };
		GameObject face = Make("MeltFace", holder, 0, 1, 0.2f);
		Paint(face, faceMaterial);
		GameObject root = Make("Root", holder);
		// Drag lives on this root and works on the MyChild handles below it.
		root.tag = "Root";
		MeltWrap = Add<QualatraFaceMelt>("Wrap", holder);
		Melt = Add<FaceMelt>("FaceMelt", holder);
		Melt.WrapManager = MeltWrap;
		Melt.Meltscale = root.AddComponent<ScaleMeltHandler>();
		for (int i = 0; i < 8; i++)
		{
			// Each handle sits at its place with z 0, half size. REye lands at (-1.2, 2, 0).
			GameObject handle = Solid(handles[i], root, places[i], 0);
			handle.transform.localScale = Vector3.one * 0.5f;
			// Each child sits on the face at the same x and y but z 0.2, the face's depth:
			// ChildREye is at (-1.2, 2, 0.2).
			GameObject child = Make(children[i], face, places[i].x, places[i].y, 0.2f);
			handle.AddComponent<MyChild>().Child = child;
			// Each name must match a public instance field of FaceMelt. Otherwise GetField returns
			// null and SetValue throws.
			typeof(FaceMelt).GetField(handles[i]).SetValue(Melt, handle);
			typeof(FaceMelt).GetField(children[i]).SetValue(Melt, child);
		}
		// The preset: the eyes and mouth droop, the chin sags, the eyes and nose swell.
		Melt.PresetName = new float[] { 0, 0.1f, 0, 0, -0.2f, 0, 0, -0.2f, 0, 0, -0.1f, 0, 0.1f, -0.3f, 0, -0.1f, -0.3f, 0,
			0, -0.2f, 0, 0, -0.4f, 0, 0, 0, 0, 1, 1, 1, 1.3f, 1.3f, 1, 1.3f, 1.3f, 1, 1.5f, 1.5f, 1, 1, 1, 1, 1, 1, 1, 1.2f, 0.8f, 1, 1, 1.3f, 1 };
		MeltWrap.MeltControl = Melt;
		// The wrap and FaceMelt share one ScaleMeltHandler.
		MeltWrap.MeltScale = Melt.Meltscale;
		MeltWrap.DragHandler = root.AddComponent<Drag>();
		MeltWrap.ScaleHandler = face.AddComponent<TBPinchToScale>();
		MeltWrap.ScaleScript = face.AddComponent<PinchRecognizer>();
		MeltWrap.MoveScript = face.AddComponent<DragRecognizer>();
		MeltWrap.RotateScript = face.AddComponent<TwistRecognizer>();
		// A single camera serves as both the render camera and the capture camera.
		MeltWrap.RenderCamera = MeltWrap.CaptrueRenderCamera = Add<Camera>("MeltCamera", holder);
		MeltWrap.RenderCamera.transform.position = new Vector3(0, 1, -10);
		MeltWrap.resWidth = 300;
		// The render is 300 × 400 portrait, while the capture stays a 128 square.
		MeltWrap.resHeight = 400;
		MeltWrap.CaptureresWidth = MeltWrap.CaptureresHeight = 128;
		// The path sits under persistentDataPath, which the host points at its Persistent folder.
		MeltWrap.filename = System.IO.Path.Combine(Application.persistentDataPath, "BossMelt.png");
		GameObject buttons = Make("MeltMenu", holder);
		MeltWrap.EditButtons = Make("EditButtons", buttons);
		MeltWrap.MeltButtons = Make("MeltButtons", buttons);
		MeltWrap.SaveModeButtons = Make("SaveModeButtons", buttons);
		MeltWrap.TakeSnapShot = Make("TakeSnapShot", buttons);
		MeltWrap.UseButton = Make("UseButton", buttons);
		MeltWrap.FirstDiscardButton = Make("FirstDiscardButton", buttons);
		MeltWrap.TranSformButtons = new[] { Make("ScaleXButton", buttons), Make("ScaleYButton", buttons) };
		// Five sliders, named Slider1 to Slider5.
		MeltWrap.Sliders = new GameObject[5];
		for (int i = 0; i < 5; i++) MeltWrap.Sliders[i] = Make("Slider" + (i + 1), buttons);
		// Every button and slider hangs under MeltMenu, so hiding this one object hides them all.
		MeltWrap.HideObjects = new[] { buttons };
		MeltWrap.TitleStamp = Make("TitleStamp", holder);
		MeltWrap.BGPlane = Make("BGPlane", holder);
		MeltWrap.PlacePlane = Make("PlacePlane", holder);
		// This shares its name with the input handler's PlacingMask, so a find by name can return
		// either one.
		MeltWrap.PlacingMask = Make("PlacingMask", holder);
	}
}
