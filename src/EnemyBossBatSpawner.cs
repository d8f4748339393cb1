/*
 * Runs a spawner for a boss bat enemy: after an initial delay, a hatch toggles between open and
 * closed at random intervals from OpenCloseMin to OpenCloseMax, and enemyToSpawn appears every
 * spawnEvery seconds while it is open. In spawnEveryOnlyMode the hatch is ignored and one enemy
 * spawns at the end of each random interval. Leftover time is carried over, and the object is
 * destroyed on game over.
 */
using UnityEngine;

public class EnemyBossBatSpawner : MonoBehaviour
{
		public float OpenCloseMin;
		public float OpenCloseMax;
		public bool Opened;
		public bool spawnEveryOnlyMode;

		private float OpenCloseTime;
		private float ElapsedTime;
		private float ElapsedTimeSpawn;

		private GlobalVariables globals;

		public float spawnerDelay;
		public GameObject enemyToSpawn;
		public float spawnEvery;
		public GameObject ClosedHatch;

		void Start ()
		{
				globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
				OpenCloseTime = UnityEngine.Random.Range (OpenCloseMin, OpenCloseMax);
				ElapsedTime = 0;
				ElapsedTimeSpawn = 0;
		}
	
		void Update ()
		{
				switch (globals.gameState) {
				case GlobalVariables.GameState.BEGIN:
						break;
				case GlobalVariables.GameState.PLAY:
						// While the delay lasts, neither timer advances.
						if (spawnerDelay > 0) {
								spawnerDelay -= Time.deltaTime;
								return;
						}
			
						ElapsedTime += Time.deltaTime;
						ElapsedTimeSpawn += Time.deltaTime;
			
						if (!spawnEveryOnlyMode) {
								if (Opened) {
										ClosedHatch.SetActive (false);
								} else {
										ClosedHatch.SetActive (true);
								}

								if (ElapsedTime >= OpenCloseTime) {
										Opened = !Opened;
										// The spawn timer restarts on every toggle, so the first
										// spawn after opening waits a full spawnEvery.
										ElapsedTimeSpawn = 0;
										// The interval that ran out is subtracted, so time past it
										// counts toward the next phase.
										ElapsedTime -= OpenCloseTime;
										OpenCloseTime = UnityEngine.Random.Range (OpenCloseMin, OpenCloseMax);
								}

								if (Opened && ElapsedTimeSpawn >= spawnEvery) {
										fnspawn ();
										// Subtracting rather than zeroing keeps the overshoot; at
										// most one enemy spawns per frame.
										ElapsedTimeSpawn -= spawnEvery;
								}
						} else {
								if (ElapsedTime >= OpenCloseTime) {
										fnspawn ();
										ElapsedTime -= OpenCloseTime;
										OpenCloseTime = UnityEngine.Random.Range (OpenCloseMin, OpenCloseMax);
								}
						}
			
						break;
				case GlobalVariables.GameState.GAMEOVER:
						Destroy (gameObject);
						break;
				case GlobalVariables.GameState.PAUSE:
						break;
				}
		}

		void fnspawn ()
		{
				// The spawn is placed 5 units further along z than the spawner.
				Instantiate (enemyToSpawn, new Vector3 (transform.position.x, transform.position.y, transform.position.z + 5), transform.rotation);
		}

}
