// The host's part that Unity plays for a built game: loads the first scene, runs frames of 1/30 s and
// passes on the player's typed clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register ();
Engine.LoadNow (0);
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Trim ().Split (' ', 2);
	if (words[0] == "wait" && words.Length == 2 && float.TryParse (words[1], System.Globalization.CultureInfo.InvariantCulture, out float seconds)) {
		for (int i = 0; i < Math.Round (seconds * 30); i++) Engine.Frame (1f / 30);
	} else if (words[0] == "click" && words.Length == 2) {
		GameObject target = GameObject.Find (words[1]);
		if (target == null) Console.WriteLine ("No active object named " + words[1]);
		else Engine.Click (target);
	} else if (words[0] == "show") {
		foreach (GameObject go in Engine.ActiveObjects ()) {
			string text = go.GetComponent<Text> () != null ? " \"" + go.GetComponent<Text> ().text + "\"" : "";
			string fill = go.GetComponent<Image> () != null ? " fill " + go.GetComponent<Image> ().fillAmount.ToString ("0.00") : "";
			string button = go.GetComponent<Button> () != null ? (go.GetComponent<Button> ().interactable ? " [button on]" : " [button off]") : "";
			Vector3 at = go.transform.position;
			string position = string.Format (System.Globalization.CultureInfo.InvariantCulture, " ({0:0.0}, {1:0.0})", at.x, at.y);
			Console.WriteLine (go.name + position + text + fill + button);
		}
	} else if (words[0] != "") {
		Console.WriteLine ("Unknown command: " + line + " (wait SECONDS, click NAME, show)");
	}
}
