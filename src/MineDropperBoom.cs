/*
 * Explosion trigger that deals damage to the Player, found by tag at Start, each time a
 * Player-tagged collider enters it.
 */
using UnityEngine;

public class MineDropperBoom : MonoBehaviour
{

    private Player playerScript;
    public float damage;
    // Start is called before the first frame update
    void Start()
    {
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript.ApplyDamage(damage);
        }
    }
}
