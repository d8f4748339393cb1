// The scenes, built in code as Unity builds them from its scene files: only the objects that the
// scripts find or are handed, their public fields set as a scene sets them. Art and sound are blank
// placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	static bool registered;
	static GameObject cash, explosion;

	public static void Register () {
		if (registered) return;
		registered = true;
		Engine.AddScene ("Logo", Logo);
		Engine.AddScene ("MainLoading", MainLoading);
		Engine.AddScene ("MainMenu", MainMenu);
		Engine.AddScene ("Game", Game);
	}

	public static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true) {
		var go = new GameObject (name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y);
		go.SetActive (active);
		return go;
	}

	public static T Add<T> (GameObject go, Action<T> set = null) where T : Component {
		T c = go.AddComponent<T> ();
		set?.Invoke (c);
		return c;
	}

	static Text Label (string name, Transform parent = null, bool active = true) { return Add<Text> (Obj (name, parent, active: active)); }

	static AudioClip[] Clips (string name, int count, float seconds) {
		return Enumerable.Range (0, count).Select (i => AudioClip.Create (name + i, (int)(seconds * 1000), 1, 1000, false)).ToArray ();
	}

	static void Logo () {
		GameObject globals = Obj ("Globals");
		Add<GlobalVariables> (globals, g => { g.numberOfLives = 1; g.EnableAds = true; g.soundVolume = 1; g.musicVolume = 1; });
		// A child of Globals, so that it is kept with it across scenes.
		Add<GlobalsSounds> (Obj ("GlobalsSounds", globals.transform), s => { s.mysounds = Clips ("Sound", 22, 0.5f); s.mymusics = Clips ("Music", 9, 60); });
		Add<LoadingScreen> (Obj ("LoadingScreen"), l => l.texture = new Texture2D (64, 64));
		GameObject logo = Obj ("Logo");
		GameObject[] logos = { Obj ("Logo1", logo.transform), Obj ("Logo2", logo.transform) };
		Add<LogoScreen> (logo, l => {
			l.whiteList = logos;
			l.timeBeforeNext = new[] { 0.5f, 0.5f };
			l.soundList = logos.Select (g => Add<AudioSource> (g, a => a.clip = Clips ("Logo", 1, 1)[0])).ToArray ();
		});
	}

	static void MainLoading () {
		Add<CallLoadLevel> (Obj ("CallLoadLevel"));
		Loader ();
	}

	static LevelLoader Loader () {
		GameObject loader = Obj ("LevelLoader");
		return Add<LevelLoader> (loader, l => { l.LoadingBar = Add<Image> (Obj ("LoadingBar", loader.transform), i => i.fillAmount = 0); l.textPourcentage = Label ("Percent", loader.transform); });
	}

	static void MainMenu () {
		Add<MainMenuController> (Obj ("MenuController"), m => { m.clips = Clips ("Menu", 5, 0.5f); Add<AudioSource> (m.gameObject); });
		foreach (string type in GlobalVariables.levelTypes) {
			GameObject row = Obj (type);
			GameObject buy = Obj ("Buy_" + type, row.transform);
			Add<Button> (buy).onClick.AddListener (Add<LevelButtonBehavior> (buy, b => b.levelType = type).BuyLevel);
			Add<LevelsBehaviors> (row, l => {
				l.levelType = type;
				l.require = type == "AutoTurrets_Unlock_Target" ? "AutoTurrets_Unlock" : "";
				l.inTextPrice = Label ("Price_" + type, row.transform).gameObject;
				l.inProgressBar = Add<Image> (Obj ("Progress_" + type, row.transform)).gameObject;
				l.inButton = buy;
			});
		}
		Add<HTMLGoTo> (Obj ("Google"));
		Add<HTMLGoTo> (Obj ("Apple"), h => h.isApple = true);
		// The menu's scripts have no play button; in Unity this is a scene setting.
		LevelLoader loader = Loader ();
		Add<Button> (Obj ("Play")).onClick.AddListener (() => loader.LoadLevel ("Game"));
	}

	// An enemy as every wave has it; its collider may sit on another part. One that moves itself has no gravity.
	public static GameObject Enemy (string name, Transform parent, float x, float y, bool moves = true, bool collider = true) {
		GameObject go = Obj (name, parent, x, y, "Enemy");
		Add<SpriteRenderer> (go);
		Add<Rigidbody2D> (go, r => r.gravityScale = moves ? 0 : 1);
		if (collider) Add<Collider2D> (go, c => c.radius = 0.4f);
		if (moves) Add<EnemyMissilePhysics> (go);
		GameObject bar = Obj ("HealthBar", go.transform, 0, 0.6f, "HealthBar");
		Add<SpriteRenderer> (bar);
		Add<EnemyBehavior> (go, e => { e.baseHps = 3; e.baseSpeed = 1.5f; e.baseDamage = 4; e.baseXps = 10; e.baseMoney = 5; e.cashObject = cash; e.explosion = explosion; e.healthImg = bar; });
		return go;
	}

	static GameObject Wave (string name, int stage, string title, bool bonus = false) {
		return Add<EnemyWaves> (Obj (name), w => { w.level = 1; w.stage = stage; w.WaveName = title; w.isBonus = bonus; }).gameObject;
	}

	static void Game () {
		cash = Engine.Prefab (Obj ("Cash", tag: "Cash"));
		Add<CashBehavior> (cash);
		Add<Collider2D> (cash, c => { c.radius = 0.3f; c.isTrigger = true; });
		Add<Rigidbody2D> (cash);
		explosion = Engine.Prefab (Obj ("Explosion"));
		Add<AnimationBehavior> (explosion);
		Add<Animator> (explosion, a => a.clipLength = 0.5f);
		GameObject plain = Engine.Prefab (Enemy ("Enemy", null, 0, 0));
		GameObject bullet = Engine.Prefab (Obj ("Bullet"));
		Add<BulletAutoTurret> (bullet);
		Add<Collider2D> (bullet, c => { c.radius = 0.1f; c.isTrigger = true; });

		// The screen runs from y -5 to 5: the waves come in above its top and go down to the base.
		GameObject wave1 = Wave ("Wave1", 1, "Scouts");
		for (int i = 0; i < 3; i++) Enemy ("Scout" + i, wave1.transform, 3 * i - 3, 6 + i);
		GameObject wave2 = Wave ("Wave2", 2, "Aventars", true);
		GameObject aventar = Enemy ("Aventar", null, 0, 0);
		Add<EnemyAventarBehavior> (aventar, a => { a.rotateSpeed = 90; a.explosion = explosion; });
		for (int i = 0; i < 2; i++) Instantiate (aventar, wave2.transform, 8 * i - 4, 6.5f).name = "Aventar" + i;
		// The hive's aventars keep the facing that it gives them.
		aventar.GetComponent<EnemyBehavior> ().lockedAngle = true;
		Engine.Prefab (aventar);
		GameObject piece = Engine.Prefab (Enemy ("AventarPiece", null, 0, 0));
		piece.GetComponent<EnemyBehavior> ().lockedAngle = true;
		GameObject unit = Enemy ("AventarUnit", null, 0, 0, collider: false);
		unit.GetComponent<EnemyBehavior> ().lockedAngle = true;
		GameObject core = Obj ("Core", unit.transform, tag: "Enemy");
		Add<EnemyAventarUnitSpecialBehavior> (core);
		Add<Collider2D> (core, c => c.radius = 0.4f);
		Add<EnemyAventarUnitBehavior> (unit, u => { u.rotateSpeed = 180; u.theLook = Add<SpriteRenderer> (Obj ("Look", unit.transform)).gameObject; u.explosion = explosion; u.contentAventars = piece; });
		Engine.Prefab (unit);
		GameObject wave3 = Wave ("Wave3", 3, "Units");
		Instantiate (unit, wave3.transform, -2, 6);
		Instantiate (unit, wave3.transform, 2, 7);
		GameObject wave4 = Wave ("Wave4", 4, "Hive");
		Enemy ("HiveGuard", wave4.transform, 0, 7.5f);
		GameObject spawner = Obj ("HiveSpawner", wave4.transform, 0, 6.5f);
		Add<EnemyJerryKoAventarSpawner> (spawner, s => { s.TimePerSpawn = 0.5f; s.numberOfSpawn = 4; s.spawnEnemy = aventar; s.effect = Add<ParticleSystem> (Obj ("Effect", spawner.transform)).gameObject; });
		GameObject wave5 = Wave ("Wave5", 5, "Drocks");
		for (int i = 0; i < 2; i++) {
			GameObject drock = Enemy ("Drock" + i, wave5.transform, 8 * i - 4, 7, moves: false);
			drock.GetComponent<EnemyBehavior> ().baseDamage = 0;
			drock.GetComponent<Rigidbody2D> ().velocity = new Vector2 (1 - 2 * i, 0);
			Add<EnemyDrock> (drock, d => { d.damages = 4; d.explosion = explosion; });
		}
		// The arm hangs from the top, its weapon at the bottom; the strike goes down-right to the base.
		GameObject boss = Add<BossWave> (Obj ("BossWave"), b => b.WaveName = "Boss: the Arm").gameObject;
		GameObject arm = Obj ("Arm", boss.transform, -5, 2);
		GameObject[] links = Enumerable.Range (0, 3).Select (i => Enemy ("Link" + i, arm.transform, 0, i, moves: false)).ToArray ();
		GameObject weapon = Enemy ("Weapon", arm.transform, 0, -1, moves: false);
		foreach (EnemyBehavior e in arm.GetComponentsInChildren<EnemyBehavior> ()) {
			e.lockedAngle = true;
			e.GetComponent<Rigidbody2D> ().gravityScale = 0;
		}
		Add<EnemyArm> (arm, a => { a.speed = 15; a.actionTimeMin = 1; a.actionTimeMax = 2; a.actionMin = 2; a.actionMax = 4; a.ArmActive = true; a.weapon = weapon; a.chain = links; a.explosion = explosion; a.explosionDelay = 0.5f; });
		GameObject bats = Obj ("BatSpawner", boss.transform, 4, 6);
		Add<EnemyBossBatSpawner> (bats, s => { s.OpenCloseMin = 1; s.OpenCloseMax = 3; s.spawnEvery = 1; s.enemyToSpawn = plain; s.ClosedHatch = Obj ("Hatch", bats.transform); });
		GameObject[] waves = { wave1, wave2, wave3, wave4, wave5, boss };
		foreach (GameObject w in waves) Engine.Prefab (w);

		GameObject gameOver = Obj ("GameOverCanvas", active: false);
		Add<GameOverScreenBehavior> (gameOver, g => g.xpText = Label ("GameOverXp", gameOver.transform));
		Add<ButtonHome> (Obj ("Home", gameOver.transform), h => Add<Renderer> (h.gameObject));
		GameObject continueScreen = Obj ("ContinueScreen", active: false);
		GameObject payCash = Obj ("PayCash", continueScreen.transform);
		Add<ButtonPayCashBehavior> (payCash, b => b.countText = Label ("Countdown", continueScreen.transform));
		// The base along the bottom of the screen, its top just below the aventars' low points (y -1).
		GameObject playerBase = Obj ("BaseV1", null, 0, -3.5f);
		Add<BaseBehavior> (playerBase, b => { b.baseHps = 80; b.baseArmor = 5; b.ContinueScreenButton = payCash; });
		Add<BoxCollider2D> (playerBase, c => { c.size = new Vector2 (16, 4); c.isTrigger = true; });
		Add<UnityAds> (Obj ("UnityAds"), u => u.adLoaded = true);
		// Around the field, the top one above where the waves come in; the corners are left open so that no two walls touch.
		float[,] walls = { { -13, 0, 4, 30 }, { 13, 0, 4, 30 }, { 0, 14, 20, 4 }, { 0, -9, 20, 4 } };
		for (int i = 0; i < 4; i++) {
			GameObject wall = Obj ("Wall" + i, null, walls[i, 0], walls[i, 1]);
			Add<InvisibleWallsBehavior> (wall);
			Add<BoxCollider2D> (wall, c => { c.size = new Vector2 (walls[i, 2], walls[i, 3]); c.isTrigger = true; });
		}
		for (int i = 0; i < 4; i++) Add<AudioSource> (Obj ("Sound" + i, tag: "Sounds"));
		GameObject title = Obj ("WaveTitle");
		Label ("WaveTitleText", title.transform, false);
		Add<TxtWave> (title);
		GameObject boostSpawner = Obj ("BoostSpawner", null, 0, 7);
		Add<EnemySpawner> (boostSpawner, s => s.enemy = plain);

		Add<InGameVariables> (Obj ("InGameVariables"), g => {
			g.ScoreText = Label ("Score").gameObject;
			g.CashText = Label ("CashCount").gameObject;
			g.waveTypes = new GameObject[0];
			g.prefabWaves = waves;
			g.tips = Enumerable.Range (0, 12).Select (i => Add<TipsScreen> (Obj ("Tip" + i, active: false), t => t.tipsIndex = i).gameObject).ToArray ();
			g.GameOverScreen = gameOver;
			g.PauseScreen = Obj ("PauseScreen", active: false);
			g.PlayerBase = playerBase;
			g.ContinueScreen = continueScreen;
			g.goAutoTurret1 = Turret ("AutoTurret1Left", -8.5f, bullet);
			g.goAutoTurret2 = Turret ("AutoTurret2", 8.5f, bullet);
			g.goSkillShield = Obj ("SkillShield");
			g.goSkillMegaBomb = Obj ("SkillMegaBomb");
			Add<Button> (g.goSkillMegaBomb, b => b.interactable = false);
			Add<SkillClickActions> (g.goSkillMegaBomb);
			g.bulletBoost = Engine.Prefab (Obj ("BulletBoost"));
			g.boostSpawner = boostSpawner;
			g.boostDelay = 10;
			g.boostPercent = 70;
			g.textWave = title;
			g.musicPlaying = Add<AudioSource> (Obj ("Music", tag: "Music")).gameObject;
			g.tempActivateWaves = true;
			g.bossEveryWave = 5;
		});
	}

	static GameObject Instantiate (GameObject original, Transform parent, float x, float y) {
		GameObject copy = UnityEngine.Object.Instantiate (original);
		copy.transform.parent = parent;
		copy.transform.localPosition = new Vector3 (x, y);
		return copy;
	}

	// Beside the base, facing up.
	static GameObject Turret (string name, float x, GameObject bullet) {
		GameObject turret = Obj (name, null, x, -2);
		turret.transform.Rotate (new Vector3 (0, 0, 90));
		return Add<AutoCanonBeharviors> (turret, t => { t.bullet = bullet; t.TimePerShot = 1; }).gameObject;
	}
}
