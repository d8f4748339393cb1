using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts afresh on the example's scenes, frames of 1/30 s; a script's exception fails it.
public abstract class GameTest : IDisposable {
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest () {
		Console.SetOut (output);
		Scenes.Register ();
		Engine.Reset ();
		UnityEngine.Random.InitState (1);
	}

	public void Dispose () {
		Console.SetOut (console);
		Assert.DoesNotContain ("Exception", output.ToString ());
	}

	protected static void Run (float seconds) {
		for (int i = 0; i < Math.Round (seconds * 30); i++) Engine.Frame (1f / 30);
	}

	protected static T Find<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	protected static GlobalVariables Globals { get { return Find<GlobalVariables> ("Globals"); } }
	protected static InGameVariables Ingame { get { return Find<InGameVariables> ("InGameVariables"); } }
	protected static BaseBehavior Base { get { return Find<BaseBehavior> ("BaseV1"); } }

	protected static string Log (Action action) {
		var writer = new StringWriter ();
		TextWriter old = Console.Out;
		Console.SetOut (writer);
		try { action (); } finally { Console.SetOut (old); }
		return writer.ToString ();
	}

	// The match as a player reaches it: the logo scene's globals, the game scene, its first two frames.
	protected static void OpenMatch (bool dismissTip = true) {
		Engine.LoadNow (0);
		Engine.LoadNow (3);
		Engine.Frame (1f / 30);
		Engine.Frame (1f / 30);
		if (dismissTip) Engine.Click (GameObject.Find ("Tip0"));
	}

	protected static GameObject Spawn (int wave, float x = 0, float y = 0) {
		return UnityEngine.Object.Instantiate (Ingame.prefabWaves[wave], new Vector3 (x, y), Quaternion.identity);
	}
}
