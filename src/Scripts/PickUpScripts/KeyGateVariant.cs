/*
 * Blocks the player until they hold at least three keys (Count > 2).
 */
using UnityEngine;

public class KeyGateVariant : MonoBehaviour
{

    private Player thePlayer;
    private GameObject player;
    private BoxCollider boxCollider;
    public bool canOpen;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        thePlayer = player.gameObject.GetComponent<Player>();
        boxCollider = GetComponent<BoxCollider>();
        canOpen = false;
        boxCollider.isTrigger = false;
    }

    // Update is called once per frame
    void Update()
    {

        // Toggling isTrigger makes the collider solid while keys are short and passable once there
        // are enough, so OnTriggerEnter can only fire in the open state.
        if (thePlayer.keys.Count > 2)
        {
            canOpen = true;
            boxCollider.isTrigger = true;
        }
        else
        {
            canOpen = false;
            boxCollider.isTrigger = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && thePlayer.keys.Count > 2)
        {
            // Passing the gate consumes every key, not only three, and then removes the gate.
            for (int i = thePlayer.keys.Count - 1; i >= 0; i--)
            {
                thePlayer.keys.RemoveAt(i);
            }
            Destroy(gameObject);
        }
    }
}
