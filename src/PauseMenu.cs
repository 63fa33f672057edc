/*
 * Opens and closes the pause menu with Escape, freezing game time while it is open, and can return
 * to the main menu or show the credits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject credits;
    bool isOpen = false;

    void Start()
    {
        pauseMenu.SetActive(false);
        // Credits is taken as the ninth child of the pause menu, index 8, which replaces any value
        // set in the Inspector.
        credits = pauseMenu.transform.GetChild(8).gameObject;
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isOpen)
            {
                Pause();
            }
            else
            {
                Resume();
            }
        }
    }
    
    public void Pause()
    {
        // A timeScale of 0 also holds WaitForSeconds coroutines, such as the exercise delays,
        // until Resume.
        Time.timeScale = 0f;
        isOpen = !isOpen;
        pauseMenu.SetActive(isOpen);
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        isOpen = !isOpen;
        pauseMenu.SetActive(isOpen);
    }

    public void Quit()
    {
        // Restores timeScale before loading MainMenu, because timeScale is global and would stay
        // at 0 in the next scene.
        Resume();
        SceneManager.LoadScene("MainMenu");
    }

    public void OpenCredits()
    {
        credits.SetActive(true);
    }
}
