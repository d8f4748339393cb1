using UnityEngine;

public class BossWave : MonoBehaviour {
	public string WaveName;

	void Update () {
		EnemyWaves.checkCleared (gameObject);
	}
}
