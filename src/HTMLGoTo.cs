using UnityEngine;

public class HTMLGoTo : MonoBehaviour {
	public bool isApple = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseUpAsButton()
	{
		string saveLink = "window.open('https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID');";
		if(isApple)
		{
			saveLink = "window.open('https://itunes.apple.com/us/app/space-conflict/idYOUR_APPLE_APP_ID');";
		}
		// ExternalEval runs this string as JavaScript in the hosting web page, so it only opens a
		// link in web builds.
		Application.ExternalEval(saveLink);
	}
}
