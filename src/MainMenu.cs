/*
 * Handles the main menu buttons: it swaps the main panel with the new-game or rules panel, quits
 * the application, or loads the scene named by levelToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public GameObject menu;
    public GameObject menuNewGame;
    public GameObject menuRules;
    public string levelToLoad = "LevelSelection";

    public void ToggleNewGameMenu()
    {
        // Both panels are flipped, so they swap cleanly only if exactly one of them starts active.
        menu.SetActive(!menu.activeSelf);
        menuNewGame.SetActive(!menuNewGame.activeSelf);
    }

    public void ToggleHowToPlay()
    {
        menu.SetActive(!menu.activeSelf);
        menuRules.SetActive(!menuRules.activeSelf);
    }

    public void Quit()
    {
        Debug.Log("Exiting...");
    	Application.Quit();
    }

    public void StartGame()
    {
        SceneManager.LoadScene(levelToLoad);
    }
}
