/*
 * Turns the zombie on the ground plane toward the object tagged MainCamera and walks it forward
 * until it is within catchingDistance. It then loads the main menu as game over.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZombieFollow : MonoBehaviour
{
    public float moveSpeed = 3f; 
    public float catchingDistance = 2f;

    private Transform player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }

    void Update()
    {
        Vector3 targetPoint = player.position - transform.position;
        // Zeroing y makes the zombie turn only about the vertical axis, so it stays upright.
        targetPoint.y = 0;

        transform.forward = targetPoint.normalized;

        // This distance is measured in full 3D and includes height, unlike the facing direction.
        float distance = Vector3.Distance(transform.position, player.position);
        if(distance > catchingDistance)
        {
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
        }
        else
        {
            GameOver();
        }
        
    }
    void GameOver()
    {
        Debug.Log("Zombi sizi yakaladı! Oyun bitti.");
        SceneManager.LoadScene("MainMenu"); 
        Destroy(gameObject);
    }
}
