/*
 * Flies an enemy unit in a straight line at EnemyBehavior's speed toward a random point chosen
 * once in Start, while spinning its child visual theLook. The unit is destroyed below y = -5.
 * fnExplosion replaces the unit with a double-size explosion, four contentAventars pieces and
 * sometimes cash. Start needs EnemyMissilePhysics and EnemyBehavior on the same object.
 */
using UnityEngine;

public class EnemyAventarUnitBehavior : MonoBehaviour {
	public float rotateSpeed;
	float rotateCount;
	public GameObject theLook;
	EnemyMissilePhysics myphysics;
	GlobalVariables globals;
	EnemyBehavior mybehaviors;
	public GameObject explosion;
	public GameObject contentAventars;
	float speedX;
	float speedY;

	// Use this for initialization
	void Start () {
		globals = GameObject.Find ("Globals").GetComponent<GlobalVariables>();
		myphysics = GetComponent<EnemyMissilePhysics>();
		mybehaviors = GetComponent<EnemyBehavior> ();

		fnTarget ();
	}
	
	// Update is called once per frame
	void Update () {
		switch (globals.gameState) {
		case GlobalVariables.GameState.BEGIN:
			break;
		case GlobalVariables.GameState.PLAY:

			// speedY is stored as a positive value and negated here, so the unit always moves
			// downward while speedX carries the sideways sign.
			myphysics.Move (new Vector2(speedX * Time.deltaTime, -1f * speedY * Time.deltaTime));
			rotateCount = rotateCount + rotateSpeed * Time.deltaTime;
			if (rotateCount >= 360f) {
				rotateCount -= 360f;
			}
			theLook.transform.rotation = new Quaternion(0, 0, 0, 0);
			theLook.transform.Rotate(new Vector3(0, 0, rotateCount));
			if (transform.position.y < -5f) {
				Destroy(this.gameObject);
			}
			break;
		case GlobalVariables.GameState.GAMEOVER:
			break;
		case GlobalVariables.GameState.PAUSE:
			break;
		}
	}

	public void BaseHit() {
		mybehaviors.BaseHit();

	}

	public void fnExplosion() {
		GameObject piece;

		GameObject theExp = Instantiate(explosion, transform.position, transform.rotation);
		theExp.GetComponent<AnimationBehavior> ().setScale (2f);
		// The four pieces are turned 0, 90, 180 and 270 degrees.
		for (int i = 0; i < 4; i++) {
			piece = Instantiate(contentAventars, new Vector3(transform.position.x, transform.position.y), new Quaternion(0, 0, 0, 0));
			piece.transform.rotation = new Quaternion(0, 0, 0, 0);
			piece.transform.Rotate(new Vector3(0, 0, i * 90));
		}

		// Values 51 to 99 of 0 to 99 pass, a 49% chance.
		if (Random.Range (0, 100) > 50) {
			GameObject cash = Instantiate(mybehaviors.cashObject, new Vector3(transform.position.x, transform.position.y), new Quaternion(0, 0, 0, 0));
			cash.GetComponent<CashBehavior> ().setValue(mybehaviors.getMoney());
		}
		Destroy(this.gameObject);
	}

	void fnTarget() {

		float randX = Random.Range (-6f, 6f);
		float y = -1f;

		float xDist = 0f;
		float yDist = 0f;

		float xSquare = 0f;
		float ySquare = 0f;
		xDist = randX - transform.position.x;
		yDist = y - transform.position.y;
		xSquare = Mathf.Pow (Mathf.Abs(xDist),2f);
		ySquare = Mathf.Pow (Mathf.Abs(yDist),2f);
		float total = Mathf.Sqrt(xSquare + ySquare);

		// Dividing by the distance splits the speed between the axes: dx 3 and dy -4 give distance
		// 5, so speed 10 yields speedX 6 and speedY 8.
		speedX = Mathf.Abs(xDist / total * mybehaviors.getSpeed());
		speedY = Mathf.Abs(yDist / total * mybehaviors.getSpeed());
		if (xDist < 0) {
			speedX = speedX * -1;
		}
		
	}
	
}
