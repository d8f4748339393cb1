/*
 * Acts as a 2D physics boundary: Enemy and BulletPush objects that hit or enter it are sent
 * fnExplosion, and anything else is destroyed outright.
 */
using UnityEngine;

public class InvisibleWallsBehavior : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll)
	{
		if ((coll.gameObject.tag == "Enemy") || (coll.gameObject.tag == "BulletPush"))
		{
			coll.gameObject.SendMessage ("fnExplosion");
		}
		else
		{
			Destroy (coll.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if ((coll.gameObject.tag == "Enemy") || (coll.gameObject.tag == "BulletPush"))
		{
			coll.gameObject.SendMessage ("fnExplosion");
		}
		else
		{
			Destroy (coll.gameObject);
		}
	}
}
