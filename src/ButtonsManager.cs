/*
 * UI button handlers that pause by setting timeScale to zero, which the gameplay scripts check,
 * and that resume, restart, return to scene 0 or open the level list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonsManager : MonoBehaviour
{

    public  GameObject pausePanel, pauseMenu, levelsPanel, startScreen;


    public void Pause()
    {
        Time.timeScale = 0.0f;
        pausePanel.SetActive(true);
        pauseMenu.SetActive(true);
    }

    public void Restart()
    {
        // timeScale carries over between scenes, so it is reset before reloading or the new scene
        // would start frozen.
        Time.timeScale = 1.0f;
        pausePanel.SetActive(false);
        pauseMenu.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Menu()
    {
        Time.timeScale = 1.0f;
        pausePanel.SetActive(false);
        pauseMenu.SetActive(false);
        SceneManager.LoadScene(0);
    }

    public void Play()
    {
        Time.timeScale = 1.0f;
        pausePanel.SetActive(false);
        pauseMenu.SetActive(false);
    }

    public void ShowLevels()
    {
        levelsPanel.SetActive(true);
        startScreen.SetActive(false);
    }
}
