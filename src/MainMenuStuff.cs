/*
 * Menu button handlers: log, then load build scene 1 to play, scene 0 for the menu, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuStuff : MonoBehaviour
{
	public void PlayGame()
	{
		Debug.Log("Play Game");
		SceneManager.LoadScene(1);
	}
	public void QuitGame()
	{
		Debug.Log("Quit Game");
		Application.Quit();
	}
	public void MainMenu()
	{
		Debug.Log("Main Menu");
		SceneManager.LoadScene(0);
	}
}
