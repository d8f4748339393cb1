using UnityEngine;

/// <summary>
/// An auto turret's bullet: flies along its facing, turning toward a living target, and damages
/// the first enemy it touches.
/// </summary>
public class BulletAutoTurret : MonoBehaviour {
	public float speed = 8f;
	public float damage = 1f;

	private GameObject target;
	private GlobalVariables globals;

	void Start () {
		globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
	}

	void Update () {
		switch (globals.gameState) {
		case GlobalVariables.GameState.PLAY:
			if (target != null) {
				float deltaX = target.transform.position.x - transform.position.x;
				float deltaY = target.transform.position.y - transform.position.y;
				transform.rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (deltaY, deltaX) * Mathf.Rad2Deg);
			}
			transform.position = transform.position + transform.rotation * new Vector3 (speed * Time.deltaTime, 0, 0);
			break;
		}
	}

	public void setTarget (GameObject inTarget) {
		target = inTarget;
	}

	public void setMod (float inModSize, float inModDamage, float inModSpeed) {
		transform.localScale = transform.localScale * inModSize;
		damage = damage * inModDamage;
		speed = speed * inModSpeed;
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "Enemy") {
			coll.gameObject.SendMessage ("ReceiveDamage", damage);
			Destroy (gameObject);
		}
	}
}
