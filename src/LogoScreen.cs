/*
 * Plays a logo sequence before loading MainLoading through LoadingScreen: whiteList covers are
 * hidden in turn, each with an optional sound, and loading begins once the timer passes five, or
 * one second after a click, which hides every cover at once.
 */
using UnityEngine;

public class LogoScreen : MonoBehaviour {

	public GameObject[] whiteList;
	public float[] timeBeforeNext;
	public AudioSource[] soundList;

	private int countImages;

	private bool clicked = false;
	private bool loading = false;

	private float ElapsedTime = 0;

	// Use this for initialization
	void Start ()
    {
		countImages = 0;
    }

    // Update is called once per frame
    void Update () {

		ElapsedTime += Time.deltaTime;

		if (!loading)
		{

			if (!clicked)
			{
				// Cover n is hidden once the timer passes its delay plus one; subtracting only the
				// delay carries the remaining time into both the next cover and the five-second
				// check.
				if ((ElapsedTime >= 1.0f) && (countImages < whiteList.Length) && (ElapsedTime > timeBeforeNext[countImages]+1))
			    {
					ElapsedTime -=timeBeforeNext[countImages];

					whiteList[countImages].SetActive(false);

					if (soundList[countImages] != null)
					{
						soundList[countImages].Play();
					}
					countImages ++;
				}

				if (ElapsedTime > 5.0f)
				{
					loading = true;
					LoadingScreen.Load("MainLoading");
				}
			}
			else if (ElapsedTime >= 1.0f)
			{
				loading = true;
				LoadingScreen.Load("MainLoading");
			} 

		}
    }

	void OnMouseUpAsButton()
    {
		if (clicked)
		{
			return;
		}

		clicked = true;
		ElapsedTime = 0;

        for (int i = 0; i < whiteList.Length; i++)
        {
            whiteList[i].SetActive(false);
        }
    }
}
