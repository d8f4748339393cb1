/*
 * Drives an enemy arm built from physics-driven chain links and a weapon end. While the game is in
 * PLAY and ArmActive is set, it waits a random time between actions. Each action either pushes a
 * random link with a force or, once a random count of link pushes has run out, shoves the weapon
 * hard toward the bottom-right. After isDead is called, it blows up the remaining links one per
 * explosionDelay, then destroys itself. BEGIN and PAUSE freeze time, and GAMEOVER removes the arm.
 * Start must fill globals, ingame and the first timers before Update runs.
 */
using UnityEngine;


public class EnemyArm : MonoBehaviour {
	public float speed;
	public float actionTimeMin;
	public float actionTimeMax;
	float timeBeforeAction;
	public float actionMin;
	public float actionMax;
	int numActionBeforeAttack;
	public bool ArmActive = false;
	public GameObject weapon;
	public GameObject[] chain;
	public GameObject explosion;
	public float explosionDelay;
	GlobalVariables globals;
	InGameVariables ingame;
	float TimeElapsed;
	bool dead;
	
	public enum pushTypes {
		TOPLEFT,
		TOP,
		TOPRIGHT,
		LEFT,
		RIGHT,
		BOTLEFT,
		BOT,
		BOTRIGHT
	}


	// Use this for initialization
	void Start () {
		globals = GameObject.Find ("Globals").GetComponent<GlobalVariables>();
		// The cast truncates, so a Range(2, 5) result of 3.7 gives 3 actions, counting the final
		// weapon push.
		numActionBeforeAttack = (int)Random.Range(actionMin, actionMax);
		timeBeforeAction = Random.Range( actionTimeMin, actionTimeMax);
		ingame = GameObject.Find("InGameVariables").GetComponent<InGameVariables>();
	}
	
	// Update is called once per frame
	void Update () {

		switch (globals.gameState) {
		case GlobalVariables.GameState.BEGIN:
			Time.timeScale = 0f;
			break;
		case GlobalVariables.GameState.PLAY:

			bool linkExploded = false;
			int linkIndex;

			if (ArmActive == false) {

				return;
			}


			// The timer is lowered by subtraction rather than reset, so any overshoot carries into
			// the next interval and the average pacing holds.
			TimeElapsed += Time.deltaTime;
			if (dead == true) {
				if (TimeElapsed >= explosionDelay) {

					// Scans from the last link down to index 1 and explodes only the first link
					// still alive. Destroyed objects compare equal to null in Unity, so they are
					// skipped, and each delay removes one link.
					for (int i = chain.Length - 1; i > 0; i--) {
						if (chain[i] != null) {
							fnExplosion(chain[i]);
							linkExploded = true;
							break;
						}
					}

					// With no live link found above index 0, the arm object itself goes.
					if (linkExploded == false) {
						Destroy(this.gameObject);
					}
					TimeElapsed -= explosionDelay;


				}

				return;
			}

			if (TimeElapsed >= timeBeforeAction) {


				// Integer Random.Range excludes its upper bound, so link pushes use sides 0 to 4
				// (TOPLEFT through RIGHT) and never push downward.
				if (numActionBeforeAttack > 1) {
					linkIndex = Random.Range(0, chain.Length);
					push(chain[linkIndex], Random.Range(0, 5), speed);
					numActionBeforeAttack -= 1;
				} else {
					// Side 7 is BOTRIGHT, pushed at five times speed, and then a fresh count is
					// rolled for the next cycle.
					push (weapon, 7, speed * 5f);
					numActionBeforeAttack = (int)Random.Range(actionMin, actionMax);
				}

				// For example, TimeElapsed 1.6 against timeBeforeAction 1.5 leaves 0.1 toward the
				// newly rolled wait.
				TimeElapsed -= timeBeforeAction;
				timeBeforeAction = Random.Range( actionTimeMin, actionTimeMax);
			}


			
			break;
		case GlobalVariables.GameState.GAMEOVER:
			Destroy(this.gameObject);
			break;
		case GlobalVariables.GameState.PAUSE:
			Time.timeScale = 0f;
			break;
		}
	
	}

	/// <summary>
	/// Maps side index 0 to 7 onto pushTypes in enum order, and any other index stays TOPLEFT. Both
	/// axes use the full strength, so a diagonal push is about 1.41 times stronger than a straight
	/// one. The target must carry a Rigidbody2D.
	/// </summary>
	void push(GameObject inGameObject, int thePushSide, float strength) {
		float xStrength = strength;
		float yStrength = strength;
		pushTypes pt = pushTypes.TOPLEFT;

		if (thePushSide == 0) {
			pt = pushTypes.TOPLEFT;
		} else if (thePushSide == 1) {
			pt = pushTypes.TOP;
		} else if (thePushSide == 2) {
			pt = pushTypes.TOPRIGHT;
		} else if (thePushSide == 3) {
			pt = pushTypes.LEFT;
		} else if (thePushSide == 4) {
			pt = pushTypes.RIGHT;
		} else if (thePushSide == 5) {
			pt = pushTypes.BOTLEFT;
		} else if (thePushSide == 6) {
			pt = pushTypes.BOT;
		} else if (thePushSide == 7) {
			pt = pushTypes.BOTRIGHT;
		}

		switch (pt) {
		case pushTypes.TOPLEFT:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-xStrength, yStrength));
			break;
		case pushTypes.TOP:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, yStrength));
			break;
		case pushTypes.TOPRIGHT:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(xStrength, yStrength));
			break;
		case pushTypes.LEFT:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-xStrength, 0f));
			break;
		case pushTypes.RIGHT:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(xStrength, 0f));
			break;
		case pushTypes.BOTLEFT:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-xStrength, -yStrength));
			break;
		case pushTypes.BOT:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, -yStrength));
			break;
		case pushTypes.BOTRIGHT:
			inGameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(xStrength, -yStrength));
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only the first call resets the timer, so repeated hits do not postpone the explosions.
	/// </summary>
	public void isDead() {
		if (dead == false) {
			dead = true;
			TimeElapsed = 0f;
		}

	}

	public void fnExplosion(GameObject inGameObject) {

		// Integer range gives sound 3 or 4.
		int mysound = Random.Range(3, 5);
		Instantiate(explosion, inGameObject.transform.position, inGameObject.transform.rotation);
		ingame.playSound(mysound);
		Destroy(inGameObject);
	}

}
