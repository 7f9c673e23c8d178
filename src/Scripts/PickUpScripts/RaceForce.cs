/*
 * Pushes the player along this trigger's forward axis for as long as they stay inside.
 */
using UnityEngine;

public class RaceForce : MonoBehaviour
{
    private Player thePlayer;
    private GameObject player;
    private Rigidbody playerRigidBody;
    Player playerScript;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        thePlayer = player.gameObject.GetComponent<Player>();
        playerRigidBody = player.GetComponent<Rigidbody>();
    }


    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // ForceMode.Acceleration ignores mass, so the push adds 22 units/s² every physics
            // step.
            playerRigidBody.AddForce(transform.forward * 22f, ForceMode.Acceleration);
        }
    }

}
