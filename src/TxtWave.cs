using UnityEngine;

/// <summary>
/// The wave title; its first child holds the text.
/// </summary>
public class TxtWave : MonoBehaviour {

	public void ChangeToAppear () {
		transform.GetChild (0).gameObject.SetActive (true);
	}
}
