using UnityEngine;
using UnityEngine.UI;

public class SkillClickActions : MonoBehaviour {

	public void makeAvailable () {
		GetComponent<Button> ().interactable = true;
	}
}
