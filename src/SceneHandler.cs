/*
 * Static scene-change helpers. Every method except LoadScene instantiates the LoadingScreen prefab
 * from Resources and calls StartLoad with a scene name, so no instance of this component is
 * needed. LoadScene switches scenes directly, with no loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneHandler : MonoBehaviour {
	public static void LoadTutorial() {
		GameObject loadingScreen = Instantiate(Resources.Load ("LoadingScreen")) as GameObject;
		loadingScreen.GetComponent<LoadingScreen> ().StartLoad ("Tutorial");
	}

	public static void RestartLevel() {
		GameObject loadingScreen = Instantiate(Resources.Load ("LoadingScreen")) as GameObject;
		// Restarting passes the active scene's own name, which reloads it.
		loadingScreen.GetComponent<LoadingScreen> ().StartLoad (SceneManager.GetActiveScene ().name);
	}

	public static void LoadSceneWithLoadingScreen(string scene) {
		GameObject loadingScreen = Instantiate(Resources.Load ("LoadingScreen")) as GameObject;
		loadingScreen.GetComponent<LoadingScreen> ().StartLoad (scene);
	}

	public static void LoadPreviouslyLoadedSceneWithLoadingScreen() {
		GameObject loadingScreen = Instantiate(Resources.Load ("LoadingScreen")) as GameObject;
		// The target scene comes from the saved record of the previously loaded level.
		loadingScreen.GetComponent<LoadingScreen> ().StartLoad (SaveData.GetPreviouslyLoadedLevelData().Scene);
	}

	public static void LoadScene(string scene) {
		SceneManager.LoadScene (scene);
	}
}
