using System.Linq;
using UnityEngine;
using Xunit;
using State = GlobalVariables.GameState;

public class EnemyTests : GameTest {
	/// <summary>
	/// Counts active objects with exactly this name, so "Bullet" and "Bullet(Clone)" are counted
	/// apart.
	/// </summary>
	static int Count (string name) { return Engine.ActiveObjects ().Count (go => go.name == name); }
	static float Angle (string name) { return GameObject.Find (name).transform.rotation.eulerAngles.z; }
	// The facing in whole degrees, 0 to 359.
	static float Facing (GameObject go) { return (float)System.Math.Round (go.transform.rotation.eulerAngles.z) % 360; }

	[Fact]
	public void UnlockedTurretsAimAndTheirBulletsHit () {
		Engine.LoadNow (0);
		Globals.savePrefs ("Level_AutoTurrets_Unlock", "2");
		Globals.savePrefs ("Level_AutoTurrets_Unlock_Target", "1");
		OpenMatch ();
		Run (3);
		Assert.Contains (new[] { "Scout0", "Scout1", "Scout2" }, n => Find<EnemyBehavior> (n).getHpsCount () < Find<EnemyBehavior> (n).getHps ());
		Assert.NotNull (GameObject.Find ("Tip4"));
		Assert.Equal (State.TIPS, Globals.gameState);
	}

	[Fact]
	public void TurretsFireAtTheFloorAndSkipUnseenAndClosedTargets () {
		Engine.LoadNow (0);
		Globals.savePrefs ("Level_AutoTurrets_Unlock", "1");
		OpenMatch ();
		AutoCanonBeharviors turret = Find<AutoCanonBeharviors> ("AutoTurret1Left");
		// With these settings no bullet exists after 0.45 s, and two exist after 1.05 s in all.
		turret.TimePerShot = 1.2f;
		turret.setModTime (1);
		Run (0.45f);
		Assert.Equal (0, Count ("Bullet(Clone)"));
		Run (0.6f);
		Assert.Equal (2, Count ("Bullet(Clone)"));
		Find<Renderer> ("Scout0").isVisible = false;
		turret.ShootTarget ();
		Vector3 target = GameObject.Find ("Scout1").transform.position;
		// Expected angle runs from (-8.5, -2) to the target, both rounded to 2 decimals; a target
		// at (0, 0) gives Atan2(2, 8.5) ≈ 13.24°. Atan2 gives -180 to 180 while Angle gives 0 to
		// 360, so this only matches while the target is above y = -2.
		Assert.Equal (Mathf.Atan2 (target.y + 2, target.x + 8.5f) * Mathf.Rad2Deg, Angle ("AutoTurret1Left"), 2);
		// No frame runs between the bullet counts, so the two ShootTarget calls together add
		// exactly one bullet.
		GameObject.Find ("Scout1").AddComponent<Boss4Behaviors> ();
		turret.ShootTarget ();
		Assert.Equal (3, Count ("Bullet(Clone)"));
	}

	[Fact]
	public void EnemiesFlashShowHealthAndPayOnDeath () {
		OpenMatch ();
		EnemyBehavior scout = Find<EnemyBehavior> ("Scout0");
		scout.alwaysCash = true;
		// Facing 90° about z, one 0.1 s frame moves it 0.15 down with x unchanged, which is 1.5
		// units per second straight down.
		scout.transform.rotation = Quaternion.Euler (0, 0, 90);
		Vector3 start = scout.transform.position;
		Engine.Frame (0.1f);
		Assert.Equal (start.x, scout.transform.position.x, 3);
		Assert.Equal (start.y - 0.15f, scout.transform.position.y, 3);
		Assert.False (scout.transform.GetChild (0).gameObject.activeSelf);
		scout.ReceiveDamage (1);
		// The first hit brings up Tip4, as in the first test, and it is clicked before the next
		// frame runs.
		Engine.Click (GameObject.Find ("Tip4"));
		Engine.Frame (0.1f);
		Assert.True (scout.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (scout.GetComponent<SpriteRenderer> ().color.r < 1);
		// A second hit in the same frame finds it already dead.
		scout.ReceiveDamage (5);
		scout.ReceiveDamage (5);
		Engine.Frame (0.1f);
		Assert.Null (GameObject.Find ("Scout0"));
		Assert.Equal (10, Ingame.getXpsCumul ());
		Assert.Equal (1, Count ("Explosion(Clone)"));
		Find<CashBehavior> ("Cash(Clone)").collectCash ();
		Assert.Equal (5, Ingame.getMoneyCumul ());
	}

	[Fact]
	public void WavesScaleEveryFiveAndDamageRulesHold () {
		OpenMatch ();
		Ingame.waveNo = 12;
		GameObject wave = Spawn (0);
		Engine.Frame (0.1f);
		EnemyBehavior[] e = wave.GetComponentsInChildren<EnemyBehavior> ();
		Assert.Equal (4.5f, e[0].getHps (), 3);
		Assert.Equal (1.65f, e[0].getSpeed (), 3);
		e[0].GetComponent<Renderer> ().isVisible = false;
		e[0].ReceiveDamage (1);
		Assert.Equal (4.5f, e[0].getHpsCount (), 3);
		// Percentage damage here takes 4.5 × 0.25 = 1.125 off the full 4.5, leaving 3.375.
		e[1].ReceiveDamagePct (0.25f);
		Assert.Equal (3.375f, e[1].getHpsCount (), 3);
		Ingame.setCashMod (1.5f);
		// With instantCash the kill pays straight into the money total under the 1.5 cash
		// modifier, and no Cash(Clone) is left behind.
		e[2].instantCash = true;
		e[2].ReceiveDamage (10);
		Engine.Frame (0.1f);
		Assert.Equal (21, Ingame.getMoneyCumul ());
		Assert.Equal (0, Count ("Cash(Clone)"));
		// Object's bool conversion turns false once the enemy is destroyed at the end of the
		// frame.
		Assert.False (e[2]);
	}

	[Fact]
	public void TipsFollowTheEnemyType () {
		OpenMatch ();
		Spawn (1);
		Engine.Frame (0.1f);
		Find<EnemyBehavior> ("Aventar0").ReceiveDamage (1);
		Assert.NotNull (GameObject.Find ("Tip7"));
	}

	[Fact]
	public void TheArmShovesStrikesAndDiesFromTheTop () {
		OpenMatch ();
		Spawn (5);
		Find<EnemyBossBatSpawner> ("BatSpawner").enabled = false;
		Rigidbody2D weapon = Find<Rigidbody2D> ("Weapon");
		// Runs at most 300 frames of 1/30 s, 10 s in all, until the weapon first moves sideways.
		for (int i = 0; i < 300 && weapon.velocity.x == 0; i++) Engine.Frame (1f / 30);
		Assert.Contains (new[] { "Link0", "Link1", "Link2" }, n => Find<Rigidbody2D> (n).velocity.y > 0);
		Assert.True (weapon.velocity.x > 0 && weapon.velocity.y < 0);
		// From the start of the death, Link2 is gone by 0.55 s, Link1 by 1.05 s and the arm by
		// 1.55 s, each still present one step earlier.
		Find<EnemyArm> ("Arm").isDead ();
		Run (0.55f);
		Assert.Null (GameObject.Find ("Link2"));
		Assert.NotNull (GameObject.Find ("Link1"));
		Run (0.5f);
		Assert.Null (GameObject.Find ("Link1"));
		Assert.NotNull (GameObject.Find ("Arm"));
		Run (0.5f);
		Assert.Null (GameObject.Find ("Arm"));
	}

	[Fact]
	public void DrocksFreezeSleepClampAndHitTheBase () {
		OpenMatch ();
		Spawn (4);
		Rigidbody2D drock = Find<Rigidbody2D> ("Drock0");
		drock.velocity = new Vector2 (-1, 5);
		Engine.Frame (0.1f);
		// Clamped to 3, then a frame of gravity.
		Assert.InRange (drock.velocity.y, 2, 3);
		// Each state is set directly and shows on the next frame: TIPS sleeps the body, PAUSE sets
		// timeScale to 0, PLAY restores 1 and wakes it.
		Globals.gameState = State.TIPS;
		Engine.Frame (0.1f);
		Assert.True (drock.IsSleeping ());
		Globals.gameState = State.PAUSE;
		Engine.Frame (0.1f);
		Assert.Equal (0, Time.timeScale);
		Globals.gameState = State.PLAY;
		Engine.Frame (0.1f);
		Assert.Equal (1, Time.timeScale);
		Assert.True (drock.IsAwake ());
		drock.SendMessage ("BaseHit");
		Assert.Equal (0, Base.getArmorCount ());
		Assert.Equal (76, Base.getHpCount ());
	}

	[Fact]
	public void AventarsTurnDownAndUnitsSplitInFour () {
		OpenMatch ();
		Spawn (1);
		Engine.Frame (0.1f);
		float before = Angle ("Aventar0");
		Run (0.5f);
		Assert.True (Angle ("Aventar0") < before);

		Spawn (2);
		Engine.Frame (0.1f);
		GameObject unit = GameObject.Find ("AventarUnit(Clone)");
		float y = unit.transform.position.y, look = Angle ("Look");
		Engine.Frame (0.1f);
		Assert.True (unit.transform.position.y < y && Angle ("Look") != look);
		Vector3 at = unit.transform.position;
		// After the Core base hit, four AventarPiece clones exist, compared in the order
		// ActiveObjects lists them.
		GameObject.Find ("Core").SendMessage ("BaseHit");
		Assert.Equal (1, Base.getArmorCount ());
		GameObject[] pieces = Engine.ActiveObjects ().Where (g => g.name == "AventarPiece(Clone)").ToArray ();
		Assert.Equal (new[] { 0f, 90, 180, 270 }, pieces.Select (Facing));
		Engine.Frame (0.1f);
		// Each piece goes along its own heading: left, down, right, up.
		Assert.Equal (new[] { (-1, 0), (0, -1), (1, 0), (0, 1) }, pieces.Select (g => (System.Math.Sign (System.Math.Round (g.transform.position.x - at.x, 2)), System.Math.Sign (System.Math.Round (g.transform.position.y - at.y, 2)))));
	}

	[Fact]
	public void TheHiveSpawnsEvenlyRotatedThenGoes () {
		OpenMatch ();
		Spawn (3);
		// Each aventar's facing as it comes out, before it turns toward its low point.
		var spawned = new System.Collections.Generic.Dictionary<GameObject, float> ();
		// 62 frames of 1/30 s is about 2.07 s; TryAdd keeps the facing from the first frame each
		// clone is seen.
		for (int i = 0; i < 62; i++) {
			Engine.Frame (1f / 30);
			foreach (GameObject g in Engine.ActiveObjects ().Where (g => g.name == "Aventar(Clone)")) spawned.TryAdd (g, Facing (g));
		}
		Assert.Equal (new[] { 0f, 90, 180, 270 }, spawned.Values);
		Assert.False (Find<ParticleSystem> ("Effect").isPlaying);
		Run (1);
		Assert.Null (GameObject.Find ("HiveSpawner"));
	}

	[Fact]
	public void TheBatHatchSpawnsOnlyWhileOpenOrEveryIntervalInItsOtherMode () {
		OpenMatch ();
		Spawn (5);
		Find<EnemyArm> ("Arm").ArmActive = false;
		EnemyBossBatSpawner bats = Find<EnemyBossBatSpawner> ("BatSpawner");
		var spawned = new System.Collections.Generic.HashSet<GameObject> ();
		int toggles = 0;
		for (int i = 0; i < 300; i++) {
			// Opened is compared before and after each frame to count toggles; spawned.Add inside
			// Where lets each new Enemy(Clone) through once, and it must appear while the hatch is
			// open and Hatch is not found.
			bool open = bats.Opened;
			Engine.Frame (1f / 30);
			toggles += open != bats.Opened ? 1 : 0;
			foreach (GameObject g in Engine.ActiveObjects ().Where (g => g.name == "Enemy(Clone)" && spawned.Add (g))) Assert.True (bats.Opened && !GameObject.Find ("Hatch"));
		}
		Assert.True (spawned.Count > 0 && toggles > 2);
		bats.spawnEveryOnlyMode = true;
		Run (3.1f);
		Assert.Contains (Engine.ActiveObjects (), g => g.name == "Enemy(Clone)" && !spawned.Contains (g));
	}

	[Fact]
	public void WallsExplodeEnemiesAndRemoveTheRestAndEffectsGo () {
		OpenMatch ();
		// Scout0 and a fresh bullet are placed 13 units out on x and y, and both are expected to
		// be gone after one frame.
		GameObject.Find ("Scout0").transform.position = new Vector3 (13, 0);
		GameObject bullet = Object.Instantiate (Ingame.goAutoTurret1.GetComponent<AutoCanonBeharviors> ().bullet, new Vector3 (0, 13), Quaternion.identity);
		GameObject up = new GameObject ("LevelUp");
		up.AddComponent<LevelUpBehavior> ().TimeIn = 0.3f;
		Engine.Frame (0.1f);
		Assert.Null (GameObject.Find ("Scout0"));
		Assert.False (bullet);
		GameObject explosion = GameObject.Find ("Explosion(Clone)");
		explosion.GetComponent<AnimationBehavior> ().setScale (2);
		Run (0.3f);
		Assert.Null (GameObject.Find ("LevelUp"));
		Assert.Equal (2, explosion.transform.localScale.x);
		Run (0.3f);
		Assert.False (explosion);
	}
}
