/*
 * Handles shooting and reloading. Update spends a round and raises the firing flag at most once
 * per fireRate seconds while the left button is held. FixedUpdate consumes that flag by casting a
 * ray from the main camera and damaging a zombie it hits. R starts a three-second reload that
 * refills to 30 rounds and uses one magazine.
 */
using UnityEngine;
using TMPro;

public class FireSettings : MonoBehaviour
{
    public float ammo;
    public float magazine;

    public float range;
    public float damage;

    public float fireRate;
    public float fireTime;

    public bool firing; 

    public float magazineRate;

    public TextMeshProUGUI ammoText;

    private AudioSource fire;

    public AudioClip fireVoice;

    private RaycastHit hit;
    private bool reloading;

    void Start()
    {
        fireTime = fireRate;
        fire = GetComponent<AudioSource>();
    }

    void Update()
    {
        // The reserve count assumes 30 rounds per magazine, so with 12 rounds and 2 magazines the
        // text reads "12 / 60".
        ammoText.text = ammo.ToString() + " / " + (30 * magazine).ToString();

        if (Input.GetMouseButton(0) && ammo > 0 && Time.time > fireTime)
        {
            firing = true;
            fire.PlayOneShot(fireVoice);
            ammo--;
            fireTime = Time.time + fireRate;
        }

        // The reloading flag blocks a second coroutine while one is still waiting.
        if (ammo != 30 && Input.GetKeyDown(KeyCode.R) && magazine > 0 && !reloading)
        {
            StartCoroutine(MagazineChange());
        }
    }

    void FixedUpdate()
    {
        if(firing == true)
        {
            // The flag is cleared first, so each shot is tested by only one ray.
            firing = false;
            if(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, range))
            {
                if(hit.transform.CompareTag("Zombie"))
                {
                    Debug.Log("Touched enemy");

                    ZombieHealth zHealth = hit.collider.gameObject.GetComponent<ZombieHealth>();
                    // Each hit deals 25, so a zombie at the default 100 health dies on the fourth
                    // hit.
                    if (zHealth != null) {zHealth.TakeDamage(25);}
                }
            }     
        }
    }

    System.Collections.IEnumerator MagazineChange() 
    {
        reloading = true;
        Debug.Log("Magazine changing");
        yield return new WaitForSeconds(3f); 
        ammo = 30;
        magazine--;
        reloading = false;
        Debug.Log("Magazine changed");
    }
}
