using UnityEngine;
using UnityEngine.SceneManagement;

public class Loaded : MonoBehaviour {

    // Use this for initialization
    void Start () {
		// Moves straight to the main menu as soon as this scene starts.
		SceneManager.LoadScene("MainMenu");
    }

    // Update is called once per frame
    void Update () {
	
    }
}
