/*
 * Loads a scene asynchronously in a coroutine, copying the operation's progress each frame to a
 * fill bar and a whole-number label, so 0.45 shows as "45%", until loading is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {
	public Image LoadingBar;

	public Text textPourcentage;

	public void LoadLevel(string nomScene)
	{
		StartCoroutine (LevelCoroutine (nomScene));
	}

	IEnumerator LevelCoroutine(string nomScene)
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(nomScene);

		while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			Debug.Log (async.progress);
			textPourcentage.text = (int)(LoadingBar.fillAmount*100) + "%";
			yield return null;
		}
    }
}
