using UnityEngine;

/// <summary>
/// A tip screen; a click hides it and returns the match from TIPS to PLAY.
/// </summary>
public class TipsScreen : MonoBehaviour {
	public int tipsIndex;

	void OnMouseUpAsButton () {
		GlobalVariables globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
		gameObject.SetActive (false);
		if (globals.gameState == GlobalVariables.GameState.TIPS) {
			globals.gameState = GlobalVariables.GameState.PLAY;
		}
	}
}
