/*
 * Drives a falling enemy that hurts the player's base. Update sets the global Time.timeScale from
 * the game state: 0 in BEGIN and PAUSE, 1 in PLAY. That pauses every time-based system, not just
 * this object. The body is put to sleep during TIPS and woken in PLAY. BaseHit explodes the enemy
 * and charges the base.
 */
using UnityEngine;

public class EnemyDrock : MonoBehaviour
{
		//damage dealt to base on hit
		public float damages;
	
		//explosion prefab
		public GameObject explosion;
	
		private InGameVariables ingame;
		private GlobalVariables globals;
	
		// Use this for initialization
		void Start ()
		{
				ingame = GameObject.Find ("InGameVariables").GetComponent<InGameVariables> ();
				globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				Rigidbody2D myRigidbody = this.GetComponent<Rigidbody2D> ();
	
				//depending on the game state
				switch (globals.gameState) {
				case GlobalVariables.GameState.BEGIN:
						Time.timeScale = 0f;
						break;
				case GlobalVariables.GameState.PLAY:
						if (this.gameObject.GetComponent<Rigidbody2D> ().IsSleeping ()) {
								this.gameObject.GetComponent<Rigidbody2D> ().WakeUp ();
						}
					
						//limit vertical velocity
						Time.timeScale = 1f;
						// Vertical speed is clamped to between -3 and 3; horizontal speed is left
						// alone.
						if (myRigidbody.velocity.y > 3) {
								myRigidbody.velocity = new Vector2 (myRigidbody.velocity.x, 3f);
						} else if (myRigidbody.velocity.y < -3) {
								myRigidbody.velocity = new Vector2 (myRigidbody.velocity.x, -3f);
						}
			
			
						break;
				case GlobalVariables.GameState.GAMEOVER:
						Destroy (gameObject);
						break;
				case GlobalVariables.GameState.PAUSE:
						Time.timeScale = 0f;
						break;
				case GlobalVariables.GameState.TIPS:
                		if (this.gameObject.GetComponent<Rigidbody2D>().IsAwake())
                		{
                    		this.gameObject.GetComponent<Rigidbody2D>().Sleep();
                		}
						break;
				}
		}
	
		public void BaseHit ()
		{
				//explode
				fnExplosion ();
		
				//take hit
				BaseBehavior _myBase = GameObject.Find ("BaseV1").GetComponent<BaseBehavior> ();
	
				// Adds a term that grows with the wave number to the fixed damage.
				float myBaseDamages = damages + ingame.waveNo / 20;
     
				// The base's output armor is added on top of the damage. Destroy in fnExplosion
				// takes effect at the end of the frame, so this still runs.
				_myBase.LoseHps (_myBase.getOutputArmor() + myBaseDamages);
		}
	
		//explode and delete gameObject
		public void fnExplosion ()
		{
				int soundrand = UnityEngine.Random.Range (3, 5);
		
				GameObject theExp = Instantiate (explosion, transform.position, transform.rotation);
				// The explosion is enlarged 2.5 times for this enemy.
				theExp.GetComponent<AnimationBehavior> ().setScale (2.5f);
				ingame.playSound (soundrand);

				Destroy (gameObject);
		}
}
