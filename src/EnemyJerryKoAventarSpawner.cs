/*
 * Releases numberOfSpawn enemies one per TimePerSpawn seconds, turning itself by an equal share of
 * 360 degrees after each, so the spawns get evenly spaced rotations. After the last spawn it stops
 * the particle effect and destroys itself once the carried-over timer reaches one second.
 */
using UnityEngine;

public class EnemyJerryKoAventarSpawner : MonoBehaviour
{
		public float TimePerSpawn;
		public float numberOfSpawn;
		public GameObject spawnEnemy;
		public GameObject effect;

		private GlobalVariables globals;

		private float ElapsedTime;

		private float degreesPerSpawn;

		// Use this for initialization
		void Start ()
		{
				globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
				// Float division: 6 spawns gives 60 degrees between them.
				degreesPerSpawn = 360 / numberOfSpawn;
		}
	
		// Update is called once per frame
		void Update ()
		{
				switch (globals.gameState) {
				case GlobalVariables.GameState.BEGIN:
						break;
				case GlobalVariables.GameState.PLAY:

						ElapsedTime += Time.deltaTime;
		
						if (numberOfSpawn > 0) {
								if (ElapsedTime >= TimePerSpawn) {
										// Subtracting keeps the overshoot, and that leftover also
										// counts toward the one-second wait before destruction.
										ElapsedTime -= TimePerSpawn;
										Instantiate (spawnEnemy, new Vector3 (transform.position.x, transform.position.y), transform.rotation);
										transform.Rotate (new Vector3 (0, 0, degreesPerSpawn));
										numberOfSpawn--;

										if (numberOfSpawn == 0) {
												StopEffect ();
										}
								}
						}
		
						if (numberOfSpawn <= 0) {
								if (ElapsedTime >= 1) {
										Destroy (gameObject);
								}
						}
			
						break;
				case GlobalVariables.GameState.GAMEOVER:
						// Unlike the other spawners, game over does not destroy this object.
						break;
				case GlobalVariables.GameState.PAUSE:
						break;
				}
		}

		private void StopEffect ()
		{
				if (effect != null) {
						effect.GetComponent<ParticleSystem> ().Stop ();
				}
		}

}
