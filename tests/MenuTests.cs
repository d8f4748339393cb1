/*
 * Tests the logo, loading and menu scenes and the game-over home button by running frames and
 * clicking. They check logo timing, the single kept LoadingScreen, the stepped progress bar, the
 * shop's prices, prerequisites and sound, and the store links, through named objects, prefs and
 * the console log. Shop tests load scene 0 before scene 2, so the Globals object is present.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void LogosHideOneByOneThenTheLoadingSceneComes () {
		Engine.LoadNow (0);
		// At 1.6 s (48 frames), the first logo is hidden, the second shows and the first sound
		// plays. The load call appears between 5.9 s and 6.1 s.
		Run (1.6f);
		Assert.Null (GameObject.Find ("Logo1"));
		Assert.NotNull (GameObject.Find ("Logo2"));
		Assert.True (Find<LogoScreen> ("Logo").soundList[0].isPlaying);
		Run (4.3f);
		Assert.Null (GameObject.Find ("CallLoadLevel"));
		Run (0.2f);
		Assert.NotNull (GameObject.Find ("CallLoadLevel"));
	}

	[Fact]
	public void AClickHidesEveryLogoAndLoadsOneSecondLater () {
		Engine.LoadNow (0);
		Run (0.2f);
		// A click at 0.2 s hides both logos at once. The load call then appears between 0.9 s and
		// 1.1 s later.
		Engine.Click (GameObject.Find ("Logo"));
		Assert.Null (GameObject.Find ("Logo1"));
		Assert.Null (GameObject.Find ("Logo2"));
		Run (0.9f);
		Assert.Null (GameObject.Find ("CallLoadLevel"));
		Run (0.2f);
		Assert.NotNull (GameObject.Find ("CallLoadLevel"));
	}

	[Fact]
	public void OneLoadingScreenIsKeptAndASecondGoes () {
		Engine.LoadNow (0);
		GameObject first = GameObject.Find ("LoadingScreen");
		// A second LoadingScreen removes itself on its first frame, and the first one is kept.
		new GameObject ("Second").AddComponent<LoadingScreen> ();
		Engine.Frame (0.1f);
		Assert.Null (GameObject.Find ("Second"));
		// Load(2) shows the kept screen's texture at once. After one frame the menu is in, the
		// same object remains, and its texture is off.
		LoadingScreen.Load (2);
		Assert.True (first.GetComponent<GUITexture> ().enabled);
		Engine.Frame (0.1f);
		Assert.Same (first, GameObject.Find ("LoadingScreen"));
		Assert.False (first.GetComponent<GUITexture> ().enabled);
		Assert.NotNull (GameObject.Find ("MenuController"));
	}

	[Fact]
	public void LoadWithNoLoadingScreenLogsAndLoadsNothing () {
		// With no LoadingScreen in the scene, Load only logs the message and no menu arrives.
		string log = Log (() => { LoadingScreen.Load ("MainMenu"); Engine.Frame (0.1f); });
		Assert.Contains ("Loading Screen is not existing in scene.", log);
		Assert.Null (GameObject.Find ("MenuController"));
	}

	[Fact]
	public void TheLoadingSceneFillsItsBarUpToTheMenu () {
		Engine.LoadNow (1);
		string shown = "";
		// Percent reads empty, then 0%, 30% and 60% on successive 0.1 s frames. The loop stops
		// once MenuController exists, with at most ten frames.
		for (int i = 0; i < 10 && GameObject.Find ("MenuController") == null; i++) {
			shown += Find<Text> ("Percent").text + " ";
			Engine.Frame (0.1f);
		}
		Assert.Equal ("  0% 30% 60% ", shown);
		Assert.NotNull (GameObject.Find ("MenuController"));
	}

	[Fact]
	public void LoadedGoesStraightToTheMenu () {
		// A lone Loaded component reaches the menu on its first frame.
		new GameObject ("Loaded").AddComponent<Loaded> ();
		Engine.Frame (0.1f);
		Assert.NotNull (GameObject.Find ("MenuController"));
	}

	[Fact]
	public void BuyingAnUpgradeSpendsPointsAndPlaysClipFour () {
		Engine.LoadNow (0);
		Engine.LoadNow (2);
		// The 100 points buy level 1 of Base_HPs and leave 0. The price then reads 200, the fill
		// reads 0.2, and the menu plays clips[4].
		Globals.AddXps (100);
		Engine.Frame (0.1f);
		Assert.True (Find<Button> ("Buy_Base_HPs").interactable);
		Engine.Click (GameObject.Find ("Buy_Base_HPs"));
		Engine.Frame (0.1f);
		Assert.Equal (1, Globals.GetLevel ("Base_HPs"));
		Assert.Equal (0, Globals.getSkillPointsLeft ());
		Assert.Equal ("200", Find<Text> ("Price_Base_HPs").text);
		Assert.Equal (0.2f, Find<Image> ("Progress_Base_HPs").fillAmount);
		AudioSource menu = Find<AudioSource> ("MenuController");
		Assert.True (menu.isPlaying && menu.clip == Find<MainMenuController> ("MenuController").clips[4]);
	}

	[Fact]
	public void TheBuyButtonIsOffWhenUnaffordableAtMaxOrBeforeItsPrerequisite () {
		Engine.LoadNow (0);
		Engine.LoadNow (2);
		// With 199 points, the first click buys a level and the second fails at the price of 200,
		// turning the button off. A direct BuyLevel spends nothing more, so 99 remain.
		Globals.AddXps (199);
		Engine.Frame (0.1f);
		Engine.Click (GameObject.Find ("Buy_Base_HPs"));
		Engine.Click (GameObject.Find ("Buy_Base_HPs"));
		Engine.Frame (0.1f);
		Assert.Equal (1, Globals.GetLevel ("Base_HPs"));
		Assert.False (Find<Button> ("Buy_Base_HPs").interactable);
		Find<LevelButtonBehavior> ("Buy_Base_HPs").BuyLevel ();
		Assert.Equal (99, Globals.getSkillPointsLeft ());

		// With 2099 points, the target upgrade stays off until AutoTurrets_Unlock is bought.
		// Skill_Shield_Unlock's button is off after its purchase.
		Globals.AddXps (2000);
		Engine.Frame (0.1f);
		Assert.False (Find<Button> ("Buy_AutoTurrets_Unlock_Target").interactable);
		Engine.Click (GameObject.Find ("Buy_AutoTurrets_Unlock"));
		Engine.Click (GameObject.Find ("Buy_Skill_Shield_Unlock"));
		Engine.Frame (0.1f);
		Assert.True (Find<Button> ("Buy_AutoTurrets_Unlock_Target").interactable);
		Assert.False (Find<Button> ("Buy_Skill_Shield_Unlock").interactable);
	}

	[Fact]
	public void StoreLinksOpenTheirPages () {
		Engine.LoadNow (0);
		Engine.LoadNow (2);
		// Each store button is expected to log a window.open call for its store page.
		Assert.Contains ("window.open('https://play.google.com/", Log (() => Engine.Click (GameObject.Find ("Google"))));
		Assert.Contains ("window.open('https://itunes.apple.com/", Log (() => Engine.Click (GameObject.Find ("Apple"))));
	}

	[Fact]
	public void TheHomeButtonBanksTheMatchXpAndReturnsToTheMenu () {
		OpenMatch ();
		// The 30 match XP shows at game over. Clicking Home tints it at once. One frame later the
		// XP is banked as skill points and the menu loads, and a further frame sets BEGIN.
		Ingame.AddXpsCumul (30);
		Ingame.setGameOver ();
		Engine.Frame (0.1f);
		Assert.Equal ("30", Find<Text> ("GameOverXp").text);
		Engine.Click (GameObject.Find ("Home"));
		Assert.Equal (new Color (0.66f, 0.66f, 0.48f), Find<Renderer> ("Home").material.color);
		Engine.Frame (0.1f);
		Assert.Equal (30, Globals.getSkillPointsLeft ());
		Assert.NotNull (GameObject.Find ("MenuController"));
		Engine.Frame (0.1f);
		Assert.Equal (GlobalVariables.GameState.BEGIN, Globals.gameState);
	}
}
