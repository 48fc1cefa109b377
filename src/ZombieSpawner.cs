/*
 * At start, places copies of the zombie prefab at random x and z between -5 and 40 until the
 * number of Zombie-tagged objects reaches maxZombies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZombieSpawner : MonoBehaviour
{
    public GameObject zombiePrefab;
    public int maxZombies;

    void Start()
    {
        while (GameObject.FindGameObjectsWithTag("Zombie").Length < maxZombies) 
        {
            Vector3 spawnPosition = new Vector3(UnityEngine.Random.Range(-5f, 40f), 0.4f, UnityEngine.Random.Range(-5f, 40f));

            Instantiate(zombiePrefab, spawnPosition, Quaternion.identity);
        }
    }
}
