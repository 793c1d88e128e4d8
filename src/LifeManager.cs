/*
 * Counts down lives shown in lifeText; when they reach zero it pauses the game, shows the
 * game-over panel and requests an interstitial. Instance is set in Awake so other scripts can
 * reach it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LifeManager : MonoBehaviour
{

    public Text lifeText;
    public GameObject gameOverPanel;                      //GameOverPanelText
    public int lifeCounter = 5;

    public static LifeManager Instance { get; set; }


    void Start()
    {
        DisplayLife();
    }

    void Awake()
    {
        Instance = this;
    }

    public void DecreaseLife()
    {
        lifeCounter--;
        // Display stops at zero, so further calls drive the counter negative without updating the
        // text or repeating game over.
        if (lifeCounter >= 0)
        {
            DisplayLife();
        }
        if (lifeCounter == 0)
        {
            Time.timeScale = 0.0f;
            gameOverPanel.SetActive(true);                            //добавление таблички GameOver
            LoadAdmobAd.Instance.ShowInterstitial();
        }
    }

    private void DisplayLife()
    {
        lifeText.text = lifeCounter.ToString();
    }

    public void Restart()
    {
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
