using UnityEngine;

public class EnemyMissilePhysics : MonoBehaviour {

	// Along the object's own axes, its rotation applied.
	public void Move (Vector2 inMove) {
		transform.position = transform.position + transform.rotation * (Vector3)inMove;
	}
}
