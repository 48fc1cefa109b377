/*
 * Counts the Zombie-tagged objects when the scene starts. Each reported death lowers the count,
 * and at zero the game loads the next scene in build order or quits after the last one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static int zombieCount;

    void Start()
    {
        zombieCount = GameObject.FindGameObjectsWithTag("Zombie").Length;
    }
    public void ZombieDied()
    {
        zombieCount--;
        if (zombieCount <= 0)
        {
            int currentScene = SceneManager.GetActiveScene().buildIndex;
            if (currentScene < SceneManager.sceneCountInBuildSettings - 1)
            {
                SceneManager.LoadScene(currentScene + 1);
            } else{Application.Quit();}
        }
    }
}
