/*
 * Boosts the player along their current direction of travel on entering the ring.
 */
using UnityEngine;

public class Ring : MonoBehaviour
{
    public float ringForce = 2.5f;
    private Player playerScript;
    private GameObject player;
    private Rigidbody playerRigidBody;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
        playerRigidBody = player.GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // An impulse of ringForce changes velocity by ringForce divided by mass; a player at
            // rest gets a zero direction and no boost.
            playerRigidBody.AddForce(playerRigidBody.velocity.normalized * ringForce, ForceMode.Impulse);
        }
    }
}
