/*
 * Drives a match in the game scene through the GameTest helpers, using frames, clicks and direct
 * field writes, then reads results from named objects, prefs and the Globals, Ingame and Base
 * components. Prefs or viewed tips that shape a match are written after loading scene 0 and before
 * OpenMatch. The tests cover the TIPS, PLAY, BEGIN, CONTINUE and GAMEOVER transitions, wave
 * numbering and scaling, the base's armour and hit points, and cash banking.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GlobalVariables.GameState;

public class MatchTests : GameTest {
	[Fact]
	public void AMatchBeginsOnItsFirstTipThenPlays () {
		Engine.LoadNow (0);
		// Unlock prefs are saved before the match opens, so the scene is built with the first auto
		// turret and the mega bomb, while AutoTurret2 and SkillShield stay absent.
		Globals.savePrefs ("Level_AutoTurrets_Unlock", "1");
		Globals.savePrefs ("Level_Skill_MegaBomb_Unlock", "1");
		OpenMatch (false);
		Assert.Equal (State.TIPS, Globals.gameState);
		Assert.Equal (1, Globals.numberOfLivesLeft);
		Assert.Equal ("1-1 Scouts", Find<Text> ("WaveTitleText").text);
		Assert.NotNull (GameObject.Find ("AutoTurret1Left"));
		Assert.Null (GameObject.Find ("AutoTurret2"));
		Assert.Null (GameObject.Find ("SkillShield"));
		Assert.True (Find<Button> ("SkillMegaBomb").interactable);
		Vector3 start = GameObject.Find ("Scout0").transform.position;
		// Two seconds in TIPS leave Scout0 where it started, so enemies stay still until the tip
		// is clicked.
		Run (2);
		Assert.Equal (State.TIPS, Globals.gameState);
		Assert.Equal (start, GameObject.Find ("Scout0").transform.position);
		Engine.Click (GameObject.Find ("Tip0"));
		Assert.Equal (State.PLAY, Globals.gameState);
		// One 0.1 s frame is enough for the score text to show the 12 and for Sound2 to take the
		// global volume.
		Ingame.AddXpsCumul (12);
		Globals.soundVolume = 0.3f;
		Engine.Frame (0.1f);
		Assert.Equal ("12", Find<Text> ("Score").text);
		Assert.Equal (0.3f, Find<AudioSource> ("Sound2").volume);
		Assert.True (GameObject.Find ("Scout0").transform.position.y < start.y);
	}

	[Fact]
	public void TheSecondMatchSkipsTheSeenTipAndBoostSpawns () {
		Engine.LoadNow (0);
		// Marking tip 0 as viewed makes the next match open straight into PLAY.
		Globals.setTipsViewed (0);
		OpenMatch (false);
		Assert.Equal (State.PLAY, Globals.gameState);
		Ingame.boostPercent = 0;
		// With boostPercent at zero, 10.1 s of play (303 frames) brings an enemy clone.
		Run (10.1f);
		Assert.NotNull (GameObject.Find ("Enemy(Clone)"));
	}

	[Fact]
	public void BeginRestartsAtTheStartOfTheBlockOfFive () {
		OpenMatch ();
		// Each triple is waveNo, startAtWave and the expected wave after BEGIN. From 13 the match
		// restarts at 11, from 10 at 6, and a startAtWave of 12 gives 11. startAtWave is cleared
		// each time.
		foreach (int[] c in new[] { new[] { 13, 0, 11 }, new[] { 10, 0, 6 }, new[] { 0, 12, 11 } }) {
			Ingame.waveNo = c[0];
			Globals.startAtWave = c[1];
			Globals.gameState = State.BEGIN;
			Engine.Frame (0.1f);
			Assert.Equal (c[2], Ingame.getCurrentWave ());
			Assert.Equal (0, Globals.startAtWave);
		}
	}

	[Fact]
	public void AddWaveWrapsThePrefabsAndRaisesTheFactor () {
		OpenMatch ();
		// waveNo 22 shows the title "20-1 Drocks" and logs a factor of 2.73. Drock0's hit points
		// become 3 × 2.73, checked to three decimals, and BestWave records 23.
		Ingame.waveNo = 22;
		string log = Log (() => Ingame.addWave ());
		Assert.Contains ("myfactor 2.73", log);
		Assert.Equal ("20-1 Drocks", Find<Text> ("WaveTitleText").text);
		Assert.Equal (3 * 2.73f, GameObject.Find ("Drock0").GetComponent<EnemyBehavior> ().getHps (), 3);
		Assert.Equal (23, Globals.getIntPrefs ("BestWave"));
		Ingame.waveNo = 4;
		Ingame.addWave ();
		// A lower wave leaves BestWave at 23. The next two waves check that the boss wave changes
		// the music away from Music7 and Music8.
		Assert.Equal (23, Globals.getIntPrefs ("BestWave"));
		Assert.Contains (Find<AudioSource> ("Music").clip.name, new[] { "Music7", "Music8" });
		Ingame.addWave ();
		Assert.Equal ("Boss: the Arm", Find<Text> ("WaveTitleText").text);
		Assert.DoesNotContain (Find<AudioSource> ("Music").clip.name, new[] { "Music7", "Music8" });
		// No bullet boost exists after the boss wave, but adding the wave after waveNo 1 spawns
		// one.
		Assert.Null (GameObject.Find ("BulletBoost(Clone)"));
		Ingame.waveNo = 1;
		Ingame.addWave ();
		Assert.NotNull (GameObject.Find ("BulletBoost(Clone)"));
	}

	[Fact]
	public void EachStateShowsItsScreen () {
		OpenMatch ();
		// Writing gameState and running a frame shows that state's screen. Game over also removes
		// Scout0.
		Globals.gameState = State.PAUSE;
		Engine.Frame (0.1f);
		Assert.NotNull (GameObject.Find ("PauseScreen"));
		Globals.gameState = State.CONTINUE;
		Engine.Frame (0.1f);
		Assert.NotNull (GameObject.Find ("ContinueScreen"));
		Ingame.setGameOver ();
		Engine.Frame (0.1f);
		Assert.NotNull (GameObject.Find ("GameOverCanvas"));
		Assert.Null (GameObject.Find ("Scout0"));
	}

	[Fact]
	public void TheBaseTakesHitsOnArmourFirstAndEndsWithAContinue () {
		Engine.LoadNow (0);
		// One level of Base_HPs raises the output to 90 hit points.
		Globals.savePrefs ("Level_Base_HPs", "1");
		OpenMatch ();
		Assert.Equal (90, Base.getOutputHps ());
		Run (9);
		Assert.True (Base.getArmorCount () < 5);
		// Losing exactly armour plus hit points opens CONTINUE. The countdown reads 5 after 0.5 s
		// and runs out into GAMEOVER.
		Base.LoseHps (Base.getArmorCount () + Base.getHpCount ());
		Assert.Equal (State.CONTINUE, Globals.gameState);
		Run (0.5f);
		Assert.Equal ("5", Find<Text> ("Countdown").text);
		Run (5);
		Assert.Equal (State.GAMEOVER, Globals.gameState);
		Assert.NotNull (GameObject.Find ("GameOverCanvas"));
		Assert.Null (GameObject.Find ("ContinueScreen"));
	}

	[Fact]
	public void ArmourSpillsRegensAfterQuietTimeAndWarnsOnce () {
		OpenMatch ();
		// With the wave destroyed and the state at TIPS, only the damage applied here changes the
		// counts until PLAY resumes.
		Object.Destroy (GameObject.Find ("Wave1(Clone)"));
		Globals.gameState = State.TIPS;
		Base.LoseHps (2);
		// The 5 armour points absorb the 2 and then 3 of the 5. The other 2 come off hit points:
		// 80 − 2 = 78.
		Base.LoseHps (5);
		Assert.Equal (0, Base.getArmorCount ());
		Assert.Equal (78, Base.getHpCount ());
		// The 66.5 leaves 11.5 and plays the Sound20 warning. After the clips are cleared, another
		// 0.5 plays nothing.
		Base.LoseHps (66.5f);
		Assert.Contains (GameObject.FindGameObjectsWithTag ("Sounds"), s => s.GetComponent<AudioSource> ().clip.name == "Sound20");
		foreach (GameObject s in GameObject.FindGameObjectsWithTag ("Sounds")) s.GetComponent<AudioSource> ().clip = null;
		Base.LoseHps (0.5f);
		Assert.DoesNotContain (GameObject.FindGameObjectsWithTag ("Sounds"), s => s.GetComponent<AudioSource> ().clip != null);
		Globals.gameState = State.PLAY;
		// No armour returns within 2.9 s. By 4.5 s about 1.5 has regrown, and ten more seconds
		// bring it back to the full 5.
		Run (2.9f);
		Assert.Equal (0, Base.getArmorCount ());
		Run (1.6f);
		Assert.Equal (1.5f, Base.getArmorCount (), 1);
		Run (10);
		Assert.Equal (5, Base.getArmorCount ());
	}

	[Fact]
	public void AtZeroHpAContinueNeedsLivesAdsAndAReadyAd () {
		OpenMatch ();
		// Each case lacks one need for a continue: lives, ads enabled, or a loaded ad. Any of
		// these sends zero hit points straight to GAMEOVER.
		foreach (int c in new[] { 0, 1, 2 }) {
			Base.Reset ();
			Globals.gameState = State.PLAY;
			Globals.numberOfLivesLeft = c == 0 ? 0 : 1;
			Globals.EnableAds = c != 1;
			Find<UnityAds> ("UnityAds").adLoaded = c != 2;
			Base.LoseHps (100);
			Assert.Equal (State.GAMEOVER, Globals.gameState);
		}
	}

	[Fact]
	public void DroppedCashFallsToTheBaseAndIsBankedAndEnemiesHitIt () {
		OpenMatch ();
		// With setCashMod(2) and a scout that always drops cash, the drop falls below y 6 within
		// 0.5 s and is banked as 10 by 1.5 s.
		Ingame.setCashMod (2);
		EnemyBehavior scout = Find<EnemyBehavior> ("Scout1");
		scout.alwaysCash = true;
		scout.ReceiveDamage (10);
		Engine.Click (GameObject.Find ("Tip4"));
		Run (0.5f);
		Assert.True (GameObject.Find ("Cash(Clone)").transform.position.y < 6);
		Run (1);
		Assert.Null (GameObject.Find ("Cash(Clone)"));
		Assert.Equal ("10", Find<Text> ("CashCount").text);
		// Scout2, moved onto the base at y −1, is removed in one frame and leaves armour at 1.
		GameObject.Find ("Scout2").transform.position = new Vector3 (0, -1);
		Engine.Frame (0.1f);
		Assert.Null (GameObject.Find ("Scout2"));
		Assert.Equal (1, Base.getArmorCount ());
		// With ads off, the loss ends the match and banks the 10 cash into Money. A later hit adds
		// nothing more.
		Globals.EnableAds = false;
		Base.LoseHps (100);
		Assert.Equal (10, Globals.getIntPrefs ("Money"));
		Base.LoseHps (1);
		Assert.Equal (10, Globals.getIntPrefs ("Money"));
	}
}
