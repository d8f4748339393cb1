/*
 * Relays base hits to EnemyAventarUnitBehavior on this object or a parent, and incoming damage
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAventarUnitSpecialBehavior : MonoBehaviour {

	public void BaseHit() {
		gameObject.GetComponentInParent<EnemyAventarUnitBehavior>().BaseHit();

	}

	public void ReceiveDamage(int inDamage) {
	}

}
