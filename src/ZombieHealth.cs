/*
 * Tracks one zombie's health. Each hit subtracts damage and plays a blood clip. At zero or below,
 * the zombie adds 5 to the shared score, reports its death to GameManager and is destroyed.
 */
using UnityEngine;
using TMPro;
public class ZombieHealth : MonoBehaviour
{
    public int maxHealth = 100;

    private int currentHealth;
    private AudioSource zombie;

    public AudioClip zombieBlood;

    public TextMeshProUGUI scoreText;
    public static float score;

    void Start()
    {
        currentHealth = maxHealth;
        zombie = GetComponent<AudioSource>();

        // Because score is static, the Start of every zombie resets it to 0, and each kill adds to
        // that one total.
        score = 0f;
        scoreText.text = " " + score.ToString() + " ";
    }

    public void TakeDamage(int damage)
    {
        currentHealth -= damage;

        zombie.PlayOneShot(zombieBlood);


        if (currentHealth <= 0)
        {
            GameManager gameManager = FindObjectOfType<GameManager>();
            if (gameManager != null)
            {
                score = score + 5f;

                scoreText.text = " " + score.ToString() + " ";
                gameManager.ZombieDied();
            }


            Destroy(gameObject);
        }
    }
}
