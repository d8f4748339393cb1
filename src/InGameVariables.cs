/*
 * Runs one play session from the shared gameState in GlobalVariables. Each frame Update refreshes
 * the XP and cash labels and the audio volumes, then acts on the state. BEGIN resets lives, the
 * base, run totals and shields, rewinds the wave number to a five-wave block, may spawn a wave,
 * and moves on to TIPS or PLAY. PLAY rolls for boost spawns on a timer, and the end states show
 * their screens. addWave instantiates the next prefab, scales it by how often the list has
 * wrapped, picks the music and sets the wave banner, while run totals, boosts and modifiers are
 * stored here for other scripts to read and set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGameVariables : MonoBehaviour {
	public float lastTouchX;
	public float lastTouchY;

	public GameObject ScoreText;
	public GameObject CashText;

	public int startNumber = 20;
	public int waveNo;
	public int bossEveryWave;
    public GameObject[] waveTypes;
	public GameObject[] prefabWaves;
	public GameObject[] tips;
	public GameObject bossWaves;

	public GameObject GameOverScreen;
	public GameObject PauseScreen;
	public GameObject PlayerBase;
	public GameObject ContinueScreen;

	public GameObject machineGun;

	public GameObject goAutoTurret1;
	public GameObject goAutoTurret2;
	public GameObject goSkillShield;
	public GameObject goSkillFreeze;
	public GameObject goSkillMegaBomb;
	public GameObject goSkillBeam;

	public GameObject bulletBoost;
	public GameObject boostSpawner;

	public float boostDelay;
	public float boostPercent;

	public bool isHolding;
	public bool isBonus;

	public int XpsCumul;
	public int MoneyCumul;

	public GameObject textWave;


	public bool AutoTurret1;
	public bool AutoTurret2;
	public bool SkillShield;
	public bool SkillFreeze;
	public bool SkillMegaBomb;
	public bool SkillBeam;




	/// <summary>
	/// Both multipliers start at 1 and are only stored and returned here.
	/// </summary>
	private float cashMod = 1f;
	private float xpMod = 1f;

	private float friendDamageBoost;
	private float friendArmorBoost;
	private float friendXpsBoost;
	private float friendMoneyBoost;

	private float enemyDamageBoost;
	private float enemyArmorBoost;
	private float enemySpeedBoost;
	private float enemyCountBoost;

	public bool tempActivateWaves = false;

	/// <summary>
	/// These are resolved by object name in Start; Update and the other methods dereference them,
	/// so they assume Start has already run.
	/// </summary>
	private GlobalVariables globals;
	private InGameVariables ingame;
	private GlobalsSounds globalsSounds;

	private float ElapsedTime;

	public GameObject musicPlaying;

	private bool isBoss;

	private bool musicStarted = false;


	public float speedFactor;
	public float damageFactor;
	public float hpFactor;
	public float xpFactor;
	public float cashFactor;

    void Start() {
		globals = GameObject.Find ("Globals").GetComponent<GlobalVariables>();
		globalsSounds = GameObject.Find ("GlobalsSounds").GetComponent<GlobalsSounds>();
		ingame = GameObject.Find ("InGameVariables").GetComponent<InGameVariables>();

		// This must come after the globals lookup, because setActiveAutoTurrets reads the turret
		// unlock level from it; skills whose unlock level is 1 are switched back on below.
		setActiveAutoTurrets (false);
		goSkillShield.SetActive (false);
		goSkillMegaBomb.SetActive (false);

		if (globals.get_Level_Skill_Shield_Unlock() == 1) {
			goSkillShield.SetActive (true);
		}
		
		if (globals.get_Level_Skill_MegaBomb_Unlock() == 1) {
			goSkillMegaBomb.SetActive (true);
		}

    }
    // Update is called once per frame
    void Update()
    {
		int tipToShow = 0;
		ScoreText.GetComponent<Text>().text = ""+ ingame.getXpsCumul();
		CashText.GetComponent<Text>().text = ""+ ingame.getMoneyCumul();


		// Volumes are reapplied every frame, so a change to the global settings reaches every
		// tagged source and the music at once.
		GameObject[] mySounds= GameObject.FindGameObjectsWithTag("Sounds");
		for (int i = 0; i < mySounds.Length; i++) {
			mySounds [i].GetComponent<AudioSource> ().volume = globals.soundVolume;
		}

		GameObject myMusic = GameObject.FindGameObjectWithTag ("Music");
		myMusic.GetComponent<AudioSource> ().volume = globals.musicVolume;



		int remain = 0;

        switch (globals.gameState)
        {

            case GlobalVariables.GameState.BEGIN:
				


				globals.numberOfLivesLeft = globals.numberOfLives;
				PlayerBase.GetComponent<BaseBehavior> ().Reset ();

				Debug.Log (waveNo);
				// A restart steps back to the start of a five-wave block: waveNo 13 becomes 10 and
				// 10 becomes 5, and since addWave increments first, play resumes at wave 11 or 6.
				// With no wave yet, startAtWave is rounded down the same way, e.g. 12 to 10.
				if (waveNo != 0)
				{
					remain = waveNo%5;
					if (remain == 0)
					{
						waveNo -= 5;
					}
					else
					{
						waveNo -= remain;
					}
				}
				else
				{
					waveNo = globals.startAtWave;

					while(waveNo%5 != 0)
					{
						waveNo--;
					}
				}
				// Clearing it makes the chosen start wave apply to this BEGIN only; later restarts
				// round down from waveNo instead.
				globals.startAtWave = 0;


                XpsCumul = 0;
				MoneyCumul = 0;

				if (tempActivateWaves) {
					addWave ();
				}
					
				goSkillMegaBomb.GetComponent<SkillClickActions> ().makeAvailable ();


				GameOverScreen.SetActive (false);
				GameObject[] shields= GameObject.FindGameObjectsWithTag("Shield");
				for (int i = 0; i < shields.Length; i++) {
					Destroy(shields[i]);
				}


				// Tip 0 is checked here so that an already viewed tip goes straight to PLAY;
				// showTip marks it viewed, so it appears only once.
				tipToShow = tips[0].GetComponent<TipsScreen>().tipsIndex;
				if (globals.getTipsViewed (tipToShow) == 0) 
				{
					showTip (0);

					globals.gameState = GlobalVariables.GameState.TIPS;
				}
				else
				{
					globals.gameState = GlobalVariables.GameState.PLAY;
				}

				globals.VideoWatched = false;

                break;

            case GlobalVariables.GameState.PLAY:

				ElapsedTime += Time.deltaTime;
				// Subtracting boostDelay instead of zeroing keeps the overshoot, so checks stay
				// boostDelay apart on average. Random.Range(0, 100) yields 0 to 99 and a spawn
				// needs a roll of at least boostPercent: with 30, 70 of the 100 rolls spawn.
				if (ElapsedTime >= boostDelay) 
				{
					if (Random.Range(0, 100) >= boostPercent)
					{
						boostSpawner.GetComponent<EnemySpawner>().spawnEnemies();
					}

					ElapsedTime -= boostDelay;
				}


				musicPlaying.GetComponent<AudioSource> ().volume = globals.musicVolume;

                break;

			// GAMEOVER, PAUSE and CONTINUE only keep their screen active each frame; nothing in
			// this class moves out of them or out of TIPS.
			case GlobalVariables.GameState.GAMEOVER:
				GameOverScreen.SetActive (true);
                break;

			case GlobalVariables.GameState.PAUSE:
				
				globals.gameState = GlobalVariables.GameState.PAUSE;
				PauseScreen.SetActive (true);
                break;

			case GlobalVariables.GameState.CONTINUE:
				ContinueScreen.SetActive (true);
                break;

			case GlobalVariables.GameState.TIPS:

				break;

        }

    }

	/// <summary>
	/// Settles the run: the game-over screen receives the XP total and the cash earned this run is
	/// passed to globals.AddMoney.
	/// </summary>
	public void setGameOver()
	{
		globals.gameState = GlobalVariables.GameState.GAMEOVER;
		GameOverScreen.GetComponent<GameOverScreenBehavior> ().setXpCount (ingame.getXpsCumul ());

		globals.AddMoney (ingame.getMoneyCumul ());
	}

	public int getCurrentWave()
	{
		return waveNo;
	}


	/// <summary>
	/// Spawning, music and the banner happen only while tempActivateWaves is set, but the best-wave
	/// record is checked on every call.
	/// </summary>
	public void addWave()
    {

			
		int waveIndex = Random.Range (0, Mathf.Min (waveNo, waveTypes.Length));
		if (tempActivateWaves) 
		{
			waveNo++;

			waveIndex = waveNo-1;

			// This wraps the index into prefabWaves the same way a remainder would: with 20
			// prefabs, wave 23 gives index 22 and then 2.
			while (waveIndex >= prefabWaves.Length)
			{
				waveIndex = waveIndex - prefabWaves.Length;
			}


			GameObject createdWave = Instantiate(prefabWaves[waveIndex], prefabWaves[waveIndex].transform.position, prefabWaves[waveIndex].transform.rotation);






			int multiplicateurLife = 0;

			if (createdWave.GetComponent<EnemyWaves>() != null)
			{
				if (createdWave.GetComponent<EnemyWaves>().isBonus)
				{
					Instantiate(bulletBoost, new Vector3(-7f, 3.3f, 250f),  Quaternion.identity);
				}

				// Difficulty grows by 0.01 per wave plus 0.5 for each full pass through the
				// prefabs: with 20 prefabs, wave 23 gives 1.23 + 0.5 = 1.73 and multiplicateurLife
				// 1.
				float myfactor = (waveNo / 100.0f) + 1;



				waveIndex = waveNo-1;

				while (waveIndex >= prefabWaves.Length)
				{
					waveIndex = waveIndex - prefabWaves.Length;
					myfactor += 0.5f;
					multiplicateurLife++;
				}


				Debug.Log ("myfactor " + myfactor);

				createdWave.GetComponent<EnemyWaves>().setFactor(myfactor);
			}

			// Boss music starts on every bossEveryWave-th wave; normal music is restarted only
			// when leaving a boss wave or before any music has started, so it keeps playing across
			// ordinary waves.
			if (waveNo %bossEveryWave == 0)
			{
				playMusic (true);
				isBoss = true;
			}
			else if (isBoss || !musicStarted)
			{
				playMusic (false);
				isBoss = false;
			}


			if (createdWave.GetComponent<EnemyWaves>() != null)
			{
				
										string waveTitle;

				if (createdWave.GetComponent<EnemyWaves>().level == 0)
				{
					waveTitle = createdWave.GetComponent<EnemyWaves>().WaveName;
				}
				else
				{
					// Stage numbers carry on across passes by adding five per pass: stage 3, level
					// 2, after one pass reads "8-2" followed by the name, while level 0 shows the
					// name alone.
					waveTitle = ((createdWave.GetComponent<EnemyWaves>().stage + (multiplicateurLife*5)) ) + "-" + createdWave.GetComponent<EnemyWaves>().level + " " + createdWave.GetComponent<EnemyWaves>().WaveName;
				}


				textWave.transform.GetChild(0).GetComponent<Text>().text = waveTitle;

			}
			else
			{
				if (createdWave.GetComponent<BossWave>() != null)
				{
					textWave.transform.GetChild (0).GetComponent<Text> ().text = createdWave.GetComponent<BossWave> ().WaveName;
				}
			}

			textWave.GetComponent<TxtWave> ().ChangeToAppear ();


		}

		// BestWave is stored as a string and read back as an int, and it is rewritten only when
		// the current wave is higher, so it never goes down.
		if (globals.getIntPrefs ("BestWave") < waveNo) {
			globals.savePrefs ("BestWave", waveNo.ToString ());
		}

    }

	public int getXpsCumul(){
		return XpsCumul;
	}

	public void AddXpsCumul(int inCumul){
		XpsCumul += inCumul;
	}

	public int getMoneyCumul(){
		return MoneyCumul;
	}

	public void AddMoneyCumul(int inCumul){
		MoneyCumul += inCumul;
	}


	public float getFriendDamageBoost()
	{
		return friendDamageBoost;
	}

	public void setFriendDamageBoost(float inDamageBoost)
	{
		friendDamageBoost = inDamageBoost;
	}

	public float getFriendArmorBoost()
	{
		return friendArmorBoost;
	}

	public void setFriendArmorBoost(float inArmorBoost)
	{
		friendArmorBoost = inArmorBoost;
	}

	public float getFriendXpsBoost()
	{
		return friendXpsBoost;
	}

	public void setFriendXpsBoost(float inXpsBoost)
	{
		friendXpsBoost = inXpsBoost;
	}

	public float getFriendMoneyBoost()
	{
		return friendMoneyBoost;
	}

	public void setFriendMoneyBoost(float inMoneyBoost)
	{
		friendMoneyBoost = inMoneyBoost;
	}


	public float getEnemyDamageBoost()
	{
		return enemyDamageBoost;
	}

	public void setEnemyDamageBoost(float inDamageBoost)
	{
		enemyDamageBoost = inDamageBoost;
	}

	public float getEnemyArmorBoost()
	{
		return enemyArmorBoost;
	}

	public void setEnemyArmorBoost(float inArmorBoost)
	{
		enemyArmorBoost = inArmorBoost;
	}

	public float getEnemySpeedBoost()
	{
		return enemySpeedBoost;
	}

	public void setEnemySpeedBoost(float inSpeedBoost)
	{
		enemySpeedBoost = inSpeedBoost;
	}

	public float getEnemyCountBoost()
	{
		return enemyCountBoost;
	}

	public void setEnemyCountBoost(float inCountBoost)
	{
		enemyCountBoost = inCountBoost;
	}


	/// <summary>
	/// The argument is applied first and the unlock level then overrides it: level 1 forces turret
	/// 1 on and level 2 forces both on, so passing false hides only the locked turrets.
	/// </summary>
	public void setActiveAutoTurrets(bool inActive)
	{
		goAutoTurret1.SetActive (inActive);
		goAutoTurret2.SetActive (inActive);

		if (globals.get_Level_AutoTurrets_Unlock() == 1) 
		{
			goAutoTurret1.SetActive (true);
		} 
		else if (globals.get_Level_AutoTurrets_Unlock() == 2) 
		{
			goAutoTurret1.SetActive (true);
			goAutoTurret2.SetActive (true);
		}
	}

	public void setCashMod(float inCashMod){
		cashMod = inCashMod;
	}

	public float getCashMod(){
		return cashMod;
	}

	public void setXPMod(float inXPMod){
		xpMod = inXPMod;
	}

	public float getXPMod(){
		return xpMod;
	}

	/// <summary>
	/// This reuses the first Sounds-tagged source that is idle; when every source is busy, the
	/// sound is dropped.
	/// </summary>
	public void playSound(int inSound)
	{

		GameObject[] mysounds  = GameObject.FindGameObjectsWithTag("Sounds");
		GameObject mysound = null;
		for (int i = 0; i < mysounds.Length; i++) 
		{
			if (!mysounds [i].GetComponent<AudioSource> ().isPlaying) 
			{
				mysound = mysounds [i];
				break;
			}
		}


		if (mysound != null) 
		{
			mysound.GetComponent<AudioSource> ().volume = globals.soundVolume;
			mysound.GetComponent<AudioSource> ().clip = globalsSounds.mysounds [inSound];
			mysound.GetComponent<AudioSource> ().Play ();
		} 
	}

	/// <summary>
	/// The parameter hides the isBoss field, which addWave sets. Random.Range with ints excludes
	/// its upper bound, so boss music is clip 7 or 8 and normal music is clip 0 to 5, falling back
	/// to clip 0 when the array is too short.
	/// </summary>
	public void playMusic(bool isBoss)
	{
			int musicRand = 0;
			musicStarted = true;
		
		if (isBoss) 
		{
			musicRand = Random.Range (7, 9);

			if (globalsSounds.mymusics.Length <= musicRand) 
			{
				musicRand = 0;
			}
			musicPlaying.GetComponent<AudioSource> ().clip = globalsSounds.mymusics [musicRand];
			musicPlaying.GetComponent<AudioSource> ().Play ();
			musicPlaying.GetComponent<AudioSource> ().loop = true;
		} 
		else 
		{
			musicRand = Random.Range (0, 6);

			if (globalsSounds.mymusics.Length <= musicRand) 
			{
				musicRand = 0;
			}
			musicPlaying.GetComponent<AudioSource> ().clip = globalsSounds.mymusics [musicRand];
			musicPlaying.GetComponent<AudioSource> ().Play ();
			musicPlaying.GetComponent<AudioSource> ().loop = true;
		}
	}

	/// <summary>
	/// Does nothing for an already viewed tip; otherwise it shows the tip, marks it viewed at once
	/// and switches gameState to TIPS.
	/// </summary>
	public void showTip(int inTip)
	{
		
		int tipToShow = tips[inTip].GetComponent<TipsScreen> ().tipsIndex;

		if (globals.getTipsViewed (tipToShow) == 0) 
		{
			tips[inTip].SetActive(true);
			globals.setTipsViewed (tipToShow);
			globals.gameState = GlobalVariables.GameState.TIPS;
		}



	}

}
