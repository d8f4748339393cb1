/*
 * Makes this object a click-driven home button: Start caches the material color, a press tints it,
 * leaving restores it, and a completed click loads the main menu.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class ButtonHome : MonoBehaviour {

	public string level;

    private Color originalColor;

    public Color colorOver = new Color(1f, 0.88f, 0.55f);
    public Color colorPushed = new Color(0.66f, 0.66f, 0.48f);

    // Use this for initialization
    void Start () {
        originalColor = gameObject.GetComponent<Renderer> ().material.color;
    }

    void OnMouseExit ()
    {
        gameObject.GetComponent<Renderer> ().material.color = originalColor;
    }

    void OnMouseDown ()
    {
        gameObject.GetComponent<Renderer> ().material.color = colorPushed;
    }

    void OnMouseUpAsButton ()
    {
		GameObject gameOverCanvas = GameObject.Find ("GameOverCanvas");
		// Find returns null when no active object has this name, so the XP call is skipped; it has
		// to run before LoadScene replaces the scene.
		if (gameOverCanvas != null) {
			gameOverCanvas.GetComponent<GameOverScreenBehavior> ().InstantXps ();
		}

        SceneManager.LoadScene("MainMenu");

    }

}
