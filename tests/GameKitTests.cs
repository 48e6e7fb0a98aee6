/*
 * Builds small game scenes from the kit's components and checks them through the static managers,
 * the GUI output and physics. BaseGameManager holds the shared points, health, boss and game-over
 * event, and MobileInputManager holds the button events. Menu states switch through
 * MenuStateManager, and Host records each GUI pass so ClickDrawn can press a label by its drawn
 * rect. Scenes are built inside Stage.Load callbacks, and one or more Host frames must pass before
 * their effects are checked.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 24 to 27: the game kit's menu states and gold shop, mobile buttons, enemies and hazards,
// skee-ball and physics props.
public class GameKitTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this runs before every test. Every
	/// non-constant static field of both managers goes back to its type's default, null for
	/// references and zero for values, so handlers subscribed and points earned in one test cannot
	/// leak into the next.
	/// </summary>
	public GameKitTests()
	{
		// The kit's static events and state outlive a scene: clear them.
		foreach (Type t in new[] { typeof(BaseGameManager), typeof(MobileInputManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		// Health is then set to 100 because the reset left it at 0; the game-over test relies on
		// 100 damage emptying it exactly.
		BaseGameManager.m_playerHealth = 100f;
	}

	static T State<T>(string name, int id) where T : BaseMenuState
	{
		var state = Stage.Add<T>(name);
		state.m_stateID = id;
		return state;
	}

	/// <summary>
	/// Counts by name over every Transform that FindObjectsOfType returns, which skips inactive
	/// objects, so clones and unnamed objects can be tallied.
	/// </summary>
	static int Count(string name) { return GameObject.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

	// Clicks the middle of what the last GUI pass drew with this text; Host.GuiDrawn is then fresh
	// (it shows the pass of the frame before the last).
	static void ClickDrawn(string text)
	{
		Rect r = Host.GuiDrawn.Last(d => d.text == text).rect;
		// GUI rects measure y from the top and mouse input from the bottom, so y is flipped with
		// Screen.height.
		Host.Click(r.center.x, Screen.height - r.center.y);
		Host.Frames(3);
	}

	static GameObject Body(string name, Vector3 pos, bool trigger)
	{
		GameObject go = Stage.Make(name, pos);
		// Triggers report overlaps instead of blocking, and gravity is off so the bodies stay
		// where they are placed.
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		go.AddComponent<Rigidbody>().useGravity = false;
		return go;
	}

	[Fact]
	public void StatesSwitchAndTheResultStateShowsTheResultOnGameOverRaisedOnce()
	{
		BaseInitState init = null;
		BaseResultState result = null;
		GameObject boss = null;
		int overs = 0;
		// Counts game-over events; the subscription lasts only until the next test's constructor
		// clears the static event.
		BaseGameManager.onGameOver += vic => overs++;
		Stage.Load("Game", () =>
		{
			init = State<BaseInitState>("Init", 0);
			init.playGameStateGO = State<BasePlayState>("Play", 1).gameObject;
			result = State<BaseResultState>("Result", 2);
			Stage.Add<BaseGameScript>("Game");
			boss = Stage.Make("Boss");
			boss.AddComponent<Damagable>();
			boss.AddComponent<BossScript>();
		});
		Host.Frame();
		Assert.True(init.m_on);
		MenuStateManager.enterStateUsingGameObject(init.playGameStateGO);
		BaseGameManager.startGame();
		BaseGameManager.addPoints(30);
		Host.Frame();
		Assert.False(init.m_on);
		Assert.True(init.playGameStateGO.GetComponent<BasePlayState>().m_on);
		// 100 damage takes health from 100 to 0, which ends the game and switches from play to the
		// result state, whose text carries the 30 points.
		BaseGameManager.damagePlayer(100f);
		Host.Frame();
		Assert.True(result.m_on);
		Assert.False(init.playGameStateGO.GetComponent<BasePlayState>().m_on);
		Assert.Equal("Gameover!\nYou lose!\nPoints: 30", result.str);
		// The game is over: more hits and the boss's death raise nothing.
		BaseGameManager.damagePlayer(10f);
		boss.GetComponent<Damagable>().killSelf();
		Host.Frame();
		Assert.Equal(1, overs);
		Assert.Equal("Gameover!\nYou lose!\nPoints: 30", result.str);
	}

	/// <summary>
	/// Loads a scene with one active shop selling a two-level Speed upgrade at 10 then 20 gold,
	/// sets the gold, and runs two frames so a GUI pass is recorded.
	/// </summary>
	static GoldShop Shop(int gold, bool saveGold)
	{
		GoldShop shop = null;
		Stage.Load("Shop", () =>
		{
			shop = Stage.Add<GoldShop>("Shop");
			shop.m_on = true;
			shop.saveGoldAfterReset = saveGold;
			// offset 1 shifts the shown level, so stored level 0 reads 1 / 3, with maxLevel 2
			// shown as 3.
			shop.items = new[] { new ShopItem { upgradeName = "Speed", itemID = "speed", offset = 1, maxLevel = 2, goldCost = new[] { 10, 20 } } };
			Misc.setGold(gold);
		});
		Host.Frames(2);
		return shop;
	}

	static string[] Drawn() { return Host.GuiDrawn.Select(d => d.text).ToArray(); }

	[Fact]
	public void ShopUpgradeTakesGoldAndResetKeepsGoldWhenAsked()
	{
		Shop(25, true);
		Assert.Equal(new[] { "Gold Shop\nGold:25", "Speed 1 / 3", "Cost:10", "Reset" }, Drawn());
		ClickDrawn("Cost:10");
		Assert.Equal(1, PlayerPrefs.GetInt("speed"));
		// Paying 10 leaves 15 gold, raises the stored level to 1 and moves the price to the second
		// cost, 20.
		Assert.Equal(new[] { "Gold Shop\nGold:15", "Speed 2 / 3", "Cost:20", "Reset" }, Drawn());
		ClickDrawn("Reset");
		Assert.Equal(0, PlayerPrefs.GetInt("speed"));
		// With saveGoldAfterReset set, reset clears the level but keeps the 15 gold.
		Assert.Equal(15, Misc.getGold());
	}

	[Fact]
	public void ShopRefusesAnUpgradeWithoutGoldDisablesAMaxedRowAndResetCanWipeGold()
	{
		Shop(15, false);
		PlayerPrefs.SetInt("speed", 1);
		Host.Frames(2);
		ClickDrawn("Cost:20");
		// 15 gold cannot pay 20, so the level and gold stay as they were.
		Assert.Equal(1, PlayerPrefs.GetInt("speed"));
		Assert.Equal(15, Misc.getGold());
		PlayerPrefs.SetInt("speed", 2);
		Host.Frames(2);
		// At level 2, equal to maxLevel, the row shows MAXED OUT and clicking it changes nothing.
		ClickDrawn("MAXED OUT");
		Assert.Equal(2, PlayerPrefs.GetInt("speed"));
		Assert.Equal(15, Misc.getGold());
		ClickDrawn("Reset");
		// Without saveGoldAfterReset, reset wipes the gold to 0.
		Assert.Equal(0, Misc.getGold());
	}

	[Fact]
	public void MobileButtonsRaiseTheirEventsInPlayAndGoOffMobile()
	{
		int jumps = 0, warps = 0;
		MobileInputManager.onJump += () => jumps++;
		MobileInputManager.onWarp += () => warps++;
		BasePauseState pause = null;
		Stage.Load("Game", () =>
		{
			// Setting Android inside the callback means the MobileInput already sees a mobile
			// platform when it starts.
			Host.Platform = RuntimePlatform.Android;
			State<BasePlayState>("Play", 1).m_on = true;
			pause = State<BasePauseState>("Pause", 3);
			Stage.Add<BaseGameScript>("Game");
			Stage.Add<MobileInput>("MobileInput");
		});
		Host.Frames(2);
		ClickDrawn("Jump");
		ClickDrawn("Shoot");
		// The Shoot button is expected to raise onWarp, hence the warp count.
		Assert.Equal(1, jumps);
		Assert.Equal(1, warps);
		ClickDrawn("Pause");
		Assert.True(pause.m_on);
		// Pausing stops time, and the play buttons are no longer drawn.
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("Jump", Drawn());
		pause.unapuseGame();
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Jump", Drawn());

		// In these reloads the MobileInput object must be gone within one frame unless useInEditor
		// is set.
		Stage.Load("Game", () => Stage.Add<MobileInput>("MobileInput"));
		Host.Frame();
		Assert.Null(GameObject.Find("MobileInput"));
		Stage.Load("Game", () => Stage.Add<MobileInput>("MobileInput").useInEditor = true);
		Host.Frame();
		Assert.NotNull(GameObject.Find("MobileInput"));
	}

	static T Enemy<T>(string name, Vector3 pos) where T : BaseEnemy
	{
		// Each enemy is a trigger body with a Damagable beside it, so the damage and killSelf
		// calls work on it.
		GameObject go = Body(name, pos, true);
		go.AddComponent<Damagable>();
		return go.AddComponent<T>();
	}

	static MyUtils.SimpleGun Gun(GameObject on)
	{
		var gun = on.AddComponent<MyUtils.SimpleGun>();
		// The bullet template sits 100 units below the scene so it touches nothing; the counts
		// look only for its clones.
		gun.bulletPrefab = Body("Bullet", new Vector3(0, -100, 0), true);
		return gun;
	}

	[Fact]
	public void EnemiesChaseFireZapExplodeAndTheBossEndsTheGame()
	{
		GameObject player = null, boss = null;
		TurretEnemy turret = null;
		HunterKillerEnemy hunter = null;
		LaserGrid grid = null;
		SpawnCircle circle = null;
		bool? won = null;
		BaseGameManager.onGameOver += vic => won = vic;
		BaseGameManager.startGame();
		Stage.Load("Game", () =>
		{
			player = Body("Player", Vector3.zero, false);
			turret = Enemy<TurretEnemy>("Turret", new Vector3(5, 0, 0));
			turret.attackRange = 10;
			turret.explodeOnContact = true;
			turret.gun = Gun(turret.gameObject);
			hunter = Enemy<HunterKillerEnemy>("Hunter", new Vector3(30, 0, 0));
			hunter.attackRange = 2;
			hunter.agroRange = 50;
			grid = Stage.Add<LaserGrid>("Grid");
			grid.lineRenderer = grid.gameObject.AddComponent<LineRenderer>();
			boss = Stage.Make("Boss");
			boss.AddComponent<Damagable>();
			boss.AddComponent<BossScript>();
			circle = Stage.Add<SpawnCircle>("Circle");
			circle.radius = circle.maxRadius = 10;
			circle.angleChangePerSpawn = 90;
		});
		Host.Frame();
		// Within one frame the turret, 5 units from the player and inside its range of 10, fires
		// once; its bullet travels at 20 along z.
		Assert.Equal(1, Count("Bullet(Clone)"));
		Assert.Equal(new Vector3(0, 0, 20), GameObject.Find("Bullet(Clone)").rigidbody.velocity);
		// The hunter, 30 units away but inside its agro range of 50, moves toward the player at
		// speed 10.
		Assert.Equal(new Vector3(-10, 0, 0), hunter.rigidbody.velocity);
		Assert.Equal(new[] { new Vector3(5, 0, 0), new Vector3(30, 0, 0) }, grid.lineRenderer.positions);
		// The grid draws a line between the two enemies and makes one object for that pair.
		Assert.Equal(1, Count("New Game Object"));
		Assert.Same(boss, BaseGameManager.m_boss);

		// The player is put on the laser between the turret at x 5 and the hunter, and touching
		// the beam costs 10 health.
		player.transform.position = new Vector3(17.5f, 0, 0);
		Host.Frames(2);
		Assert.Equal(90f, BaseGameManager.m_playerHealth);
		player.transform.position = new Vector3(5, 0, 0);
		Host.Frames(2);
		// Touching the turret, which explodes on contact, costs another 20 health, destroys it,
		// empties the grid and awards 10 points.
		Assert.Equal(70f, BaseGameManager.m_playerHealth);
		Assert.Null(GameObject.Find("Turret"));
		Assert.Empty(grid.lineRenderer.positions);
		Assert.Equal(10, BaseGameManager.m_points);

		boss.GetComponent<Damagable>().killSelf();
		// Killing the boss ends the game as a win.
		Assert.True(won);
		// The first spawn sits radius 10 along x; each spawn then turns 90 degrees, which puts the
		// second at z 10.
		Assert.Equal(new Vector3(10, 0, 0), circle.spawn(player).transform.position);
		Assert.Equal(10f, circle.spawn(player).transform.position.z, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GridSkipsDeadEnemiesAndDuplicatePairs()
	{
		TurretEnemy[] enemies = null;
		LaserGrid grid = null;
		Stage.Load("Game", () =>
		{
			enemies = new[] { 0, 10, 20 }.Select(x => Enemy<TurretEnemy>("Turret", new Vector3(x, 50, 0))).ToArray();
			grid = Stage.Add<LaserGrid>("Grid");
			grid.lineRenderer = grid.gameObject.AddComponent<LineRenderer>();
		});
		Host.Frame();
		// Three enemies make three pairs, each with two line points and one object.
		Assert.Equal(6, grid.lineRenderer.positions.Length);
		Assert.Equal(3, Count("New Game Object"));
		enemies[1].m_damagable.killSelf();
		// killSelf updates the line at once to the surviving pair, while the object count only
		// drops to one after the next frame.
		Assert.Equal(new[] { new Vector3(0, 50, 0), new Vector3(20, 50, 0) }, grid.lineRenderer.positions);
		Host.Frame();
		Assert.Equal(1, Count("New Game Object"));
	}

	[Fact]
	public void HunterChasesOnlyInsideAgroRangeAndFiresInAttackRange()
	{
		HunterKillerEnemy hunter = null;
		Stage.Load("Game", () =>
		{
			Body("Player", Vector3.zero, false);
			hunter = Enemy<HunterKillerEnemy>("Hunter", new Vector3(0, 0, 30));
			hunter.attackRange = 2;
			hunter.agroRange = 20;
			hunter.gun = Gun(hunter.gameObject);
		});
		Host.Frame();
		// At 30 units, outside the agro range of 20, the hunter stays still.
		Assert.Equal(Vector3.zero, hunter.rigidbody.velocity);
		hunter.agroRange = -1;
		Host.Frame();
		// A negative agroRange is expected to make it chase even at 30 units.
		Assert.Equal(new Vector3(0, 0, -10), hunter.rigidbody.velocity);
		hunter.agroRange = 20;
		hunter.transform.position = new Vector3(0, 0, 15);
		Host.Frame();
		// At 15 units it chases, but outside the 2-unit attack range it does not fire.
		Assert.Equal(new Vector3(0, 0, -10), hunter.rigidbody.velocity);
		Assert.Equal(0, Count("Bullet(Clone)"));
		hunter.transform.position = new Vector3(0, 0, 1);
		Host.Frame();
		// Inside attack range it stops and fires one bullet.
		Assert.Equal(Vector3.zero, hunter.rigidbody.velocity);
		Assert.Equal(1, Count("Bullet(Clone)"));
	}

	[Fact]
	public void SkeeBallScoresWallsPushBackGravityIsSetAndTheBallSquashes()
	{
		GameObject ball = null, player = null;
		BallBounce bounce = null;
		Stage.Load("Game", () =>
		{
			Stage.Add<SetGravity>("Gravity");
			var hole = Stage.Make("Hole", new Vector3(0, 0, 0));
			hole.AddComponent<BoxCollider>().isTrigger = true;
			hole.AddComponent<SkeeBallHole>().fireworksGO = Stage.Make("Fireworks", new Vector3(0, -100, 0));
			hole.AddComponent<AudioSource>().clip = Stage.Clip("Cheer");
			// The ball starts 1.2 units in front of the hole trigger and moves toward it at 5
			// units per second.
			ball = Body("Ball", new Vector3(0, 0, -1.2f), false);
			ball.AddComponent<Skeeball>();
			ball.rigidbody.velocity = new Vector3(0, 0, 5);
			Stage.Make("Wall", new Vector3(20, 0, 0)).AddComponent<BoxCollider>().gameObject.AddComponent<WallBounce>();
			// The player starts 1.2 units from the wall and moves into it.
			player = Body("Player", new Vector3(18.8f, 0, 0), false);
			player.rigidbody.velocity = new Vector3(5, 0, 0);
			bounce = Stage.Add<BallBounce>("Bouncer");
			bounce.gameObject.AddComponent<MegaStretch>();
			bounce.gameObject.AddComponent<MegaModifyObject>();
			bounce.py = 0.1f;
			bounce.spring = 100f;
		});
		Host.Frames(10);
		Assert.Equal(new Vector3(0, -79, 0), Physics.gravity);
		// Entering the hole scores 100, plays the hole's clip and spawns one fireworks clone.
		Assert.Equal(100, BaseGameManager.m_points);
		Assert.True(GameObject.Find("Hole").audio.isPlaying);
		Assert.Equal(1, Count("Fireworks(Clone)"));
		// The wall cancels the player's push toward it.
		Assert.Equal(0f, player.rigidbody.velocity.x, 3);
		// The bouncer is squashed: negative stretch, flatter and wider, and resting at y 0.
		Assert.True(bounce.GetComponent<MegaStretch>().amount < 0);
		Assert.True(bounce.transform.localScale.y < 1 && bounce.transform.localScale.x > 1);
		Assert.Equal(0f, bounce.transform.position.y);
		Host.RunFor(2f);
		// Two more seconds remove the fireworks, send the bouncer back up, turn off its mesh
		// modifier and restore its scale.
		Assert.Equal(0, Count("Fireworks(Clone)"));
		Assert.True(bounce.py > 0);
		Assert.False(bounce.GetComponent<MegaModifyObject>().enabled);
		Assert.Equal(Vector3.one, bounce.transform.localScale);
		Assert.Empty(Host.Exceptions);
	}
}
