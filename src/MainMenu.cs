/*
 * Handles the main menu buttons. Start and quit each wait one second, show the fader, wait two
 * more seconds, then load the Introduction scene or quit the application. The options panel is
 * simply shown or hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; 

public class MainMenu : MonoBehaviour
{
	public Scene IntroScene;
	public GameObject options;
	public GameObject fader;

	public void StartGame()
	{
		StartCoroutine("DelayStart");
	}

	public void QuitGame()
	{
		StartCoroutine("DelayQuit");
	}

	public void Options()
	{
		options.SetActive(true);
	}

	public void CloseOptions()
	{
		options.SetActive(false);
	}

	public IEnumerator DelayStart()
	{
		yield return new WaitForSeconds(1);
		fader.SetActive(true);
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("Introduction");
	}

	public IEnumerator DelayQuit()
	{
		yield return new WaitForSeconds(1);
		fader.SetActive(true);
		yield return new WaitForSeconds(2);
		Application.Quit();
	}
}
