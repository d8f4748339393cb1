using UnityEngine;

public class Boss4Behaviors : MonoBehaviour {
	// While closed, the turrets don't aim at its parts.
	public bool pulseOpen;
}
