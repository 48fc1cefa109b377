/*
 * Moves the object each frame with the horizontal and vertical input axes, plays a step sound
 * while it is grounded and moving, and on Space applies an upward impulse when a downward ray
 * finds ground.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    public float moveSpeed = 5f;
    public float jumpForce = 4f;

    private bool isGrounded;
    private Rigidbody rb;

    private AudioSource step;
    public AudioClip stepVoice;

    
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        step = GetComponent<AudioSource>();

        // Time scale carries over between scenes, so a stopped clock is set back to normal speed
        // here.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1f;
        }
    }
    void Update()
    {
        // Ground means any collider within 1.5 units straight below the object's origin.
        isGrounded = Physics.Raycast(transform.position, Vector3.down, 1.5f);

        // Scaling by deltaTime makes moveSpeed a per-second speed, and Translate applies the step
        // in local space.
        float moveHorizontal = Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime;
        float moveVertical = Input.GetAxis("Vertical") * moveSpeed * Time.deltaTime;

        Vector3 moveDirection = new Vector3(moveHorizontal, 0f, moveVertical);

        // The 0.1 threshold ignores tiny axis values, and checking isPlaying stops a new step from
        // starting while the source is playing.
        if(isGrounded == true && (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.1f || Mathf.Abs(Input.GetAxis("Vertical")) > 0.1f))
        {
            if(!step.isPlaying){step.PlayOneShot(stepVoice);}
        }

        transform.Translate(moveDirection);

        if (Input.GetKeyDown(KeyCode.Space) && isGrounded){Jump();}
    }

    void Jump() 
    {
        rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        isGrounded = false;
    }
}
