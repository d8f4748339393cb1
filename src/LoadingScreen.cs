using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a single persistent instance holding a hidden GUITexture, which the static Load methods
/// show around a scene load.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	public Texture2D texture;
	private static LoadingScreen instance;

	void Awake () {
		// There can only be one instance of the loading screen
		if(instance) {
			// A duplicate arriving with a later scene destroys itself, so the first instance
			// survives.
			Destroy(gameObject);
			return;
		}
		instance = this;

		// Add a disabled gui texture, centre it and make it stay on load
		gameObject.AddComponent<GUITexture>().enabled = false;
		GetComponent<GUITexture>().texture = texture;
		// GUITexture uses viewport coordinates, so 0.5, 0.5 is the screen centre.
		transform.position = new Vector3(.5f, .5f, 0);
		DontDestroyOnLoad(this);
		// Hide the texture once the next scene has loaded
		SceneManager.sceneLoaded += (scene, mode) => GetComponent<GUITexture>().enabled = false;
	}
	
	public static void Load (int index) {
		// Is there an instance of the loading screen?
		if(NoInstance()) return;

		// Enable the guitexture and load the level, which completes at the end of the frame
		instance.GetComponent<GUITexture>().enabled = true;
		SceneManager.LoadScene(index);
	}

	public static void Load (string name) {
		// Is there an instance of the loading screen?
		if(NoInstance()) return;
		
		// Enable the guitexture and load the level, which completes at the end of the frame
		instance.GetComponent<GUITexture>().enabled = true;
		SceneManager.LoadScene(name);
	}

	static bool NoInstance () {
		if(!instance) {
			Debug.LogError("Loading Screen is not existing in scene.");
		}
		return !instance;
	}
}
