/*
 * Turns the object each PLAY frame toward a fixed point picked in Start (random x in -6 to 6, y =
 * -1), at rotateSpeed degrees per second. It destroys the object once it falls below y = -5. This
 * component only sets rotation.
 */
using UnityEngine;

public class EnemyAventarBehavior : MonoBehaviour {
	GlobalVariables globals;
	public GameObject explosion;

	public float rotateSpeed;
	float randX;

	// Use this for initialization
	void Start () {
		globals = GameObject.Find ("Globals").GetComponent<GlobalVariables>();
		randX = Random.Range (-6f, 6f);
	}

	// Update is called once per frame
	void Update () {
		switch (globals.gameState) {
		case GlobalVariables.GameState.BEGIN:
			break;
		case GlobalVariables.GameState.PLAY:

			FollowTarget();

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

	void FollowTarget() {
		float xSquare = 0f;
		float ySquare = 0f;
		float xDistance;
		float yDistance;
		float total;

		Vector3 target = new Vector3(randX, -1f, 0);

		float rot = transform.localRotation.eulerAngles.z;
		xDistance = target.x - transform.position.x;
		yDistance = target.y - transform.position.y;
		
		xSquare = Mathf.Pow (Mathf.Abs(xDistance),2f);
		ySquare = Mathf.Pow (Mathf.Abs(yDistance),2f);
		
		total = Mathf.Sqrt (xSquare + ySquare);
		float xDistanceAbs = Mathf.Abs (xDistance);
		// Acos of |dx| over the distance gives the angle to the horizontal in 0 to 90 degrees. The
		// quadrant checks then widen it to 0 to 360, so dx = -1, dy = -1 gives 45, then 225.
		float angle = Mathf.Acos (xDistanceAbs / total);
		angle = angle * 180 / Mathf.PI;

		if (xDistance < 0 && yDistance > 0) {
			angle = 180 - angle;
		}  else if (xDistance < 0 && yDistance < 0) {
			angle = 180 + angle;
		} else if (xDistance > 0 && yDistance < 0) {
			angle = 360 - angle;
		}

		// Shifts the heading into -180 to 180, so 225 becomes 45.
		angle = angle - 180;
		if (rot < angle) {
			rot = rot + rotateSpeed * Time.deltaTime;
		} else if (rot > angle) {
			rot = rot - rotateSpeed * Time.deltaTime;
		}

		// Snapping within 2 degrees stops rot from stepping back and forth past the target each
		// frame.
		if (rot > angle - 2f && rot < angle + 2f) {
			rot = angle;
		}

		if (rot >= 360f) {
			rot -= 360f;
		}
		transform.rotation = new Quaternion(0, 0, 0, 0);
		transform.Rotate(new Vector3(0, 0, rot));

	}
}
