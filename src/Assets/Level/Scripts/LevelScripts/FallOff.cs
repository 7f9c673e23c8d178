/*
 * Makes the player fall when they enter this trigger: gravity on, constraints cleared and controls
 * locked. While the player's gravity is on, timer counts down, and at zero the player dies
 * instantly.
 */
using UnityEngine;

public class FallOff : MonoBehaviour
{
    GameObject thePlayer;
    Rigidbody playerBody;
    public float timer;
    public GameObject deathUI;


    // Start is called before the first frame update
    void Start()
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        playerBody = thePlayer.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown follows the player's useGravity flag, whatever turned it on.
        if (playerBody.useGravity)
        {
            timer -= Time.deltaTime;
        }

        if (timer <= 0)
        {
            thePlayer.GetComponent<Player>().InstantDeath();
            // Clamping at 0 keeps the timer from going further negative; InstantDeath is still
            // called on each later frame.
            timer = 0;
        }

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerBody.useGravity = true;
            playerBody.constraints = RigidbodyConstraints.None;
            thePlayer.GetComponent<Player>().lockControls = true;
        }
    }
}
