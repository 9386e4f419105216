using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour {

	/// <summary>
	/// Loads the specified level (scene) in build settings
	/// </summary>
	/// <param name="levelName">Name of the level (scene name) to load</param>
	public void Select(string levelName) {
		// The name must match a scene included in the build settings.
		SceneManager.LoadScene(levelName);
	}

}
