// Stand-in for the Unity engine (not Unity itself): scene loads, carried out by Engine at the end of
// the frame.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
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
