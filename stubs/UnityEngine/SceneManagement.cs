// Stand-in for Unity's UnityEngine.SceneManagement: a load is done at the end of the frame by the Engine,
// which drops the old scene's objects and raises sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public enum LoadSceneMode {
		Single
	}

	public static class SceneManager {
		static string active = "";

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName) {
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene() {
			return new Scene { name = active };
		}

		internal static void Loaded(string sceneName) {
			active = sceneName;
			if (sceneLoaded != null) {
				sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
			}
		}
	}
}
