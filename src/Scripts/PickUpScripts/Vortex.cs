/*
 * While the player stays inside, it moves them toward the vortex centre by speed/100 units each
 * physics step; speed 5 means 0.05 units, and MoveTowards never overshoots.
 */
using UnityEngine;

public class Vortex : MonoBehaviour
{

    GameObject player;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            player.transform.position = Vector3.MoveTowards(player.transform.position, transform.position, speed / 100);
        }
    }
}
