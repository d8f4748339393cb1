using UnityEngine;

/// <summary>
/// The boost spawner: puts a copy of its enemy at its place.
/// </summary>
public class EnemySpawner : MonoBehaviour {
	public GameObject enemy;

	public void spawnEnemies () {
		Instantiate (enemy, transform.position, transform.rotation);
	}
}
