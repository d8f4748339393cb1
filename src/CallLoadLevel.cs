using UnityEngine;
using UnityEngine.SceneManagement;

public class CallLoadLevel : MonoBehaviour {

	private float timeElapsed = 0;

	public bool started = false;
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update ()
    {
			timeElapsed += Time.deltaTime;
			// Waits a tenth of a second, then asks LevelLoader for the main menu exactly once.
			if (timeElapsed > 0.1F && started == false)
			{
				started = true;
				GameObject.Find("LevelLoader").GetComponent<LevelLoader>().LoadLevel("MainMenu");
			}
    }
}
