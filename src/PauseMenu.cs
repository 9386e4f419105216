using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

    GameObject pauseMenu;

	// Update is called once per frame
	void Update () {

        // Pausing is ignored until a LevelManager has set gameIsRunning in its Start.
        if (!GameManager.instance.gameIsRunning) return;

        if (pauseMenu == null)
        {
            // Looked up by hierarchy path each frame until found (Find sees active objects only),
            // then hidden until toggled; the key check starts the frame after.
            pauseMenu = GameObject.Find("HUD/Overlay Canvas/Pause Menu");
            if (pauseMenu != null) pauseMenu.SetActive(false);
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
            {
                Toggle();
            }
        }
        
    }

    public void Toggle()
    {
        pauseMenu.SetActive(!pauseMenu.activeSelf);

        if(pauseMenu.activeSelf)
        {
            // Stops Time.deltaTime-driven code such as the countdown and movement while paused.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

    }

    public void Retry()
    {
        // Closing the pause menu first restores timeScale to 1, otherwise the reloaded scene would
        // start frozen.
        Toggle();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void SelectLevel()
    {
        // Reset before leaving because timeScale is global and survives a scene load.
        Time.timeScale = 1f;
        SceneManager.LoadScene("LevelSelection");
    }

}
