using UnityEngine;

public class EnemyMissilePhysics : MonoBehaviour {

	public void Move (Vector2 inMove) {
		transform.position = transform.position + (Vector3)inMove;
	}
}
