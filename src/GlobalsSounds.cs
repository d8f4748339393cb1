using UnityEngine;

/// <summary>
/// The "GlobalsSounds" object: the sound and music clips, by index.
/// </summary>
public class GlobalsSounds : MonoBehaviour {
	public AudioClip[] mysounds;
	public AudioClip[] mymusics;
}
