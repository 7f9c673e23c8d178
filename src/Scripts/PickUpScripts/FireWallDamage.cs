/*
 * Deals fireWallDamage once each time the player enters the trigger, using the Player cached in
 * Start rather than the collider's.
 */
using UnityEngine;

public class FireWallDamage : MonoBehaviour
{
    private Player thePlayer;
    private GameObject player;
    public int fireWallDamage;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        thePlayer= player.gameObject.GetComponent<Player>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            thePlayer.ApplyDamage(fireWallDamage);
        }
    }
}
