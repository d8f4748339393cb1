using UnityEngine;

/// <summary>
/// The "MenuController" object: plays the menu's clips.
/// </summary>
public class MainMenuController : MonoBehaviour {
	public AudioClip[] clips;

	void Start () {
		// The state stays GAMEOVER across scenes, so the menu puts it back for the next match.
		GameObject.Find ("Globals").GetComponent<GlobalVariables> ().gameState = GlobalVariables.GameState.BEGIN;
	}

	public void setClip (int inClip) {
		GetComponent<AudioSource> ().clip = clips [inClip];
		GetComponent<AudioSource> ().Play ();
	}
}
