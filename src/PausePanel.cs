/*
 * Escape shows the pause panel and stops time. R hides the panel and restores time, as ResumeGame
 * does for a button. Q or LoadMainMenu loads the scene named MainMenu.
 */
using UnityEngine;

using UnityEngine.SceneManagement; 

public class PausePanel : MonoBehaviour
{
    public GameObject pausePanel;
    void Start()
    {
        pausePanel.SetActive(false);
    }

    void Update()
    {
        // Update still runs at time scale 0, so these keys keep working while the game is paused.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            pausePanel.SetActive(false);
            Time.timeScale = 1f; 
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
    void PauseGame()
    {
        pausePanel.SetActive(true);
        Time.timeScale = 0f; 
    }
    public void ResumeGame()
    {
        Debug.Log("1");
        pausePanel.SetActive(false);
        Time.timeScale = 1f;
    }
    public void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu"); 
    }
}
