using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The continue screen's button. While the match is in CONTINUE it counts down, and at zero the
/// match ends.
/// </summary>
public class ButtonPayCashBehavior : MonoBehaviour {
	public float countdown = 5f;
	public Text countText;

	private float timeLeft;

	private GlobalVariables globals;
	private InGameVariables ingame;

	void Start () {
		globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
		ingame = GameObject.Find ("InGameVariables").GetComponent<InGameVariables> ();
	}

	void Update () {
		switch (globals.gameState) {
		case GlobalVariables.GameState.CONTINUE:
			timeLeft -= Time.deltaTime;
			countText.text = "" + Mathf.CeilToInt (Mathf.Max (timeLeft, 0f));
			if (timeLeft <= 0) {
				ingame.ContinueScreen.SetActive (false);
				ingame.setGameOver ();
			}
			break;
		}
	}

	public void resetTimer () {
		timeLeft = countdown;
	}
}
