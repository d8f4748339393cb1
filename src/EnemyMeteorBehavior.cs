using UnityEngine;

public class EnemyMeteorBehavior : MonoBehaviour {
	public GameObject explosion;

	public void fnExplosion () {
		Instantiate (explosion, transform.position, transform.rotation);
		Destroy (gameObject);
	}
}
