using UnityEngine;

/// <summary>
/// The "Globals" object, one instance kept across scenes. Holds the match state, lives, ads and
/// volumes, and keeps the upgrades, skill points, money and viewed tips through PlayerPrefs.
/// </summary>
public class GlobalVariables : MonoBehaviour {

	public enum GameState { BEGIN, PLAY, GAMEOVER, PAUSE, CONTINUE, TIPS }

	public GameState gameState;

	public int numberOfLives;
	public int numberOfLivesLeft;
	public bool EnableAds;
	public bool VideoWatched;
	public int startAtWave;
	public float soundVolume = 1f;
	public float musicVolume = 1f;

	private static GlobalVariables instance;

	// One row a level type: max level, base price and value per level. The rate types step down,
	// since their values are added to times.
	public static readonly string[] levelTypes = { "Base_HPs", "Base_Armor", "Base_Armor_RechargeRate", "Base_Armor_RechargeNum", "AutoTurrets_RefireRate", "AutoTurrets_Unlock", "AutoTurrets_Unlock_Target", "Skill_Shield_Unlock", "Skill_MegaBomb_Unlock" };
	private static readonly int[] levelMax = { 5, 5, 5, 5, 5, 2, 1, 1, 1 };
	private static readonly int[] levelPrice = { 100, 100, 150, 150, 200, 300, 500, 400, 400 };
	private static readonly float[] levelStep = { 10f, 5f, -0.4f, 0.5f, -0.1f, 1f, 1f, 1f, 1f };

	void Awake () {
		// There can only be one, as with the loading screen.
		if (instance) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void savePrefs (string inKey, string inValue) {
		PlayerPrefs.SetString (inKey, inValue);
	}

	// 0 when unset.
	public int getIntPrefs (string inKey) {
		string value = PlayerPrefs.GetString (inKey);
		return value == "" ? 0 : int.Parse (value);
	}

	public int GetLevel (string inType) {
		return getIntPrefs ("Level_" + inType);
	}

	public int GetLevelMax (string inType) {
		return levelMax [System.Array.IndexOf (levelTypes, inType)];
	}

	// Price of the next level.
	public int GetPrice (string inType) {
		return levelPrice [System.Array.IndexOf (levelTypes, inType)] * (GetLevel (inType) + 1);
	}

	public void RaiseLevel (string inType, int inPrice) {
		savePrefs ("Level_" + inType, (GetLevel (inType) + 1).ToString ());
		savePrefs ("SkillPoints", (getSkillPointsLeft () - inPrice).ToString ());
	}

	public int getSkillPointsLeft () {
		return getIntPrefs ("SkillPoints");
	}

	// Banked XP become skill points, one for one.
	public void AddXps (int inXps) {
		savePrefs ("SkillPoints", (getSkillPointsLeft () + inXps).ToString ());
	}

	public void AddMoney (int inMoney) {
		savePrefs ("Money", (getIntPrefs ("Money") + inMoney).ToString ());
	}

	public int getTipsViewed (int inTip) {
		return getIntPrefs ("Tips" + inTip);
	}

	public void setTipsViewed (int inTip) {
		savePrefs ("Tips" + inTip, "1");
	}

	private float getValue (string inType) {
		return GetLevel (inType) * levelStep [System.Array.IndexOf (levelTypes, inType)];
	}

	public float get_Base_HPs () { return getValue ("Base_HPs"); }
	public float get_Base_Armor () { return getValue ("Base_Armor"); }
	public float get_Base_Armor_RechargeRate () { return getValue ("Base_Armor_RechargeRate"); }
	public float get_Base_Armor_RechargeNum () { return getValue ("Base_Armor_RechargeNum"); }
	public float get_AutoTurrets_RefireRate () { return getValue ("AutoTurrets_RefireRate"); }

	public int get_Level_AutoTurrets_Unlock () { return GetLevel ("AutoTurrets_Unlock"); }
	public int get_Level_AutoTurrets_Unlock_Target () { return GetLevel ("AutoTurrets_Unlock_Target"); }
	public int get_Level_Skill_Shield_Unlock () { return GetLevel ("Skill_Shield_Unlock"); }
	public int get_Level_Skill_MegaBomb_Unlock () { return GetLevel ("Skill_MegaBomb_Unlock"); }
}
