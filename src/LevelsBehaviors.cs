/*
 * Keeps an upgrade row's price label, progress bar and buy button in step with the globals every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsBehaviors : MonoBehaviour {
	GlobalVariables globals;
	public string levelType;

	public string require = "";

	public GameObject inTextPrice;
	public GameObject inProgressBar;
	public GameObject inButton;

    // Use this for initialization
    void Start () {
		globals  = GameObject.Find("Globals").GetComponent<GlobalVariables>();
    }
	
	// Update is called once per frame
	void Update () {

		inTextPrice.GetComponent<Text>().text = globals.GetPrice(levelType).ToString();
		int level = globals.GetLevel (levelType);
		int levelMax = globals.GetLevelMax (levelType);

		// The fill is the level fraction, so 2 of 5 gives 0.4; the float cast avoids integer
		// division.
		inProgressBar.GetComponent<Image>().fillAmount = (float)level/levelMax;



		// The button is disabled at max level or when the upgrade is unaffordable; a non-empty
		// require disables it again while that prerequisite is still at level 0.
		if ((level == levelMax) || (globals.GetPrice (levelType) > globals.getSkillPointsLeft())) {
			inButton.GetComponent<Button>().interactable = false;
		} else 
		{
			inButton.GetComponent<Button>().interactable = true;
		}

		if ((require != "") && (globals.GetLevel(require) == 0)) {
			inButton.GetComponent<Button>().interactable = false;
		}
	}
}
