using UnityEngine;

/// <summary>
/// A wave of enemies, its children. Once none of them is left, the next wave comes.
/// </summary>
public class EnemyWaves : MonoBehaviour {
	public bool isBonus;
	public int level;
	public int stage;
	public string WaveName;

	void Update () {
		checkCleared (gameObject);
	}

	public void setFactor (float inFactor) {
		foreach (EnemyBehavior enemy in GetComponentsInChildren<EnemyBehavior> ()) {
			enemy.setModHps (inFactor);
		}
	}

	// While playing, a wave with no enemy left calls the next wave and goes; BossWave ends the same way.
	public static void checkCleared (GameObject inWave) {
		GlobalVariables globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
		if (globals.gameState == GlobalVariables.GameState.PLAY && inWave.GetComponentsInChildren<EnemyBehavior> ().Length == 0) {
			GameObject.Find ("InGameVariables").GetComponent<InGameVariables> ().addWave ();
			Destroy (inWave);
		}
	}
}
