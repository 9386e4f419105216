/*
 * Button handlers that return to the MainMenu scene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{

	public void BackToMainMenu()
	{
		SceneManager.LoadScene("MainMenu");
	}
	
	public void Quit() 
	{
		Application.Quit();
	}
}
