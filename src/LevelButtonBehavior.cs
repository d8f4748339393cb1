/*
 * Buys one upgrade level for levelType: BuyLevel returns without effect when the price exceeds the
 * remaining skill points, and otherwise raises the level at that price and plays menu clip 4.
 */
using UnityEngine;

public class LevelButtonBehavior : MonoBehaviour {
	public string levelType;

	private GlobalVariables globals;
	private MainMenuController mainMenuController;

    public string level;

    public Color colorOver = new Color(1f, 0.88f, 0.55f);
    public Color colorPushed = new Color(0.66f, 0.66f, 0.48f);

    // Use this for initialization
    void Start () {
		globals  = GameObject.Find("Globals").GetComponent<GlobalVariables>();
		// Both lookups are by object name and must be done before BuyLevel runs.
		mainMenuController = GameObject.Find("MenuController").GetComponent<MainMenuController>();
    }

	public void BuyLevel()
	{
		if (globals.GetPrice (levelType) > globals.getSkillPointsLeft()) 
		{
			return;
		}
		Debug.Log (levelType + " " + globals.GetPrice (levelType));
		globals.RaiseLevel (levelType, globals.GetPrice (levelType));
		mainMenuController.setClip (4);
	}

}
