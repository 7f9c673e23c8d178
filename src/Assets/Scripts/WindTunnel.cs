/*
 * Pushes the player with a constant horizontal force while they stay inside this trigger. One fan
 * pushes at a time: a fan claims the player's pushingFan slot when it is empty, and only the fan
 * holding the slot applies force. Exiting clears the slot.
 */
using UnityEngine;

public class WindTunnel : MonoBehaviour
{
    GameObject player;
    Rigidbody playerRB;

    Player playerScript;

    public float xForce;
    public float zForce;

    // Start is called before the first frame update
    void Start()
    {
        // Requires a Player-tagged object carrying both Rigidbody and Player components.
        player = GameObject.FindGameObjectWithTag("Player");
        playerRB = player.GetComponent<Rigidbody>();
        playerScript = player.GetComponent<Player>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject == player)
        {
            if (!playerScript.isBeingPushed)
            {
                playerScript.isBeingPushed = true;
            }

            if (playerScript.isBeingPushed)
            {
                if (playerScript.pushingFan == gameObject)
                {
                    playerRB.AddForce(xForce, 0, zForce);
                }
                else if (playerScript.pushingFan == null)
                {
                    // The claiming step applies no force; pushing begins on the next stay
                    // callback.
                    playerScript.pushingFan = gameObject;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            playerScript.isBeingPushed = false;
            playerScript.pushingFan = null;
        }
    }
}
