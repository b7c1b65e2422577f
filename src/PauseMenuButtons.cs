/*
 * Toggles a pause panel and stops time-scaled updates by setting Time.timeScale to 0 while the
 * panel is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuButtons : MonoBehaviour
{

    public GameObject pauseMenu;

    private bool isPauseMenuEnabled;

    // Use this for initialization
    void Start()
    {
        pauseMenu.SetActive(false);
        // The time scale outlasts scene loads, so it is reset here and again when leaving for the
        // main menu.
        Time.timeScale = 1;
    }

    public void TogglePauseMenu()
    {
        if (isPauseMenuEnabled)
        {
            isPauseMenuEnabled = false;
            pauseMenu.SetActive(false);
            Time.timeScale = 1;
        }
        else
        {
            isPauseMenuEnabled = true;
            pauseMenu.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("Menu_Main");
        Time.timeScale = 1;
    }
}
