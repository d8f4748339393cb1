using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game over screen ("GameOverCanvas"): shows the match XP and banks it.
/// </summary>
public class GameOverScreenBehavior : MonoBehaviour {
	public Text xpText;

	private int xpCount;

	public void setXpCount (int inXps) {
		xpCount = inXps;
		xpText.text = "" + inXps;
	}

	// Banks the XP at once; a second call banks nothing.
	public void InstantXps () {
		GameObject.Find ("Globals").GetComponent<GlobalVariables> ().AddXps (xpCount);
		xpCount = 0;
	}
}
