// Stand-in for the Unity engine (not Unity itself): scene loads, carried out by Engine at the end of
// the frame; sceneLoaded follows once the new scene's objects are awake.
namespace UnityEngine.SceneManagement
{
	public struct Scene { }

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

		internal static void Loaded () { sceneLoaded?.Invoke (new Scene (), LoadSceneMode.Single); }

		// A fresh start drops the last run's listeners.
		internal static void Clear () { sceneLoaded = null; }

		public static void LoadScene (string sceneName) { LoadScene (Engine.SceneIndex (sceneName)); }

		public static void LoadScene (int sceneBuildIndex)
		{
			if (Engine.SceneExists (sceneBuildIndex)) Engine.pendingScene = sceneBuildIndex;
		}

		// Progress rises over a few frames, at most 0.9 before the switch; isDone once it is loaded.
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			int index = Engine.SceneIndex (sceneName);
			if (!Engine.SceneExists (index)) return null;
			Engine.pendingAsync = new AsyncOperation { scene = index };
			return Engine.pendingAsync;
		}
	}
}
