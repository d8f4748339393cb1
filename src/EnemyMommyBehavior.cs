using UnityEngine;

// An enemy kind that the scripts only test for.
public class EnemyMommyBehavior : MonoBehaviour {
}
