/*
 * Drives one block of a firewall: each physics step it sits at the player's x and y on its own z.
 * A PlayerBullet trigger removes it from the parent WallBlockDeath list, destroys it and shows a
 * damage number based on the player's damage value.
 */
using TMPro;
using UnityEngine;

public class WallBlockScript : MonoBehaviour
{
    public float maxHealth;
    [HideInInspector]
    public float bulletDamage;
    public bool dieOnCollision;

    private bool indestructable;

    public TextMeshPro textmesh;
    public Transform DamageTextNum;

    GameObject player;
    Transform playerPos;
    Player playerScript;

    private Vector3 target;
    Rigidbody rb;
    WallBlockDeath deathBlock;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
        rb = gameObject.GetComponent<Rigidbody>();
        bulletDamage = playerScript.damage;

        deathBlock = GetComponentInParent<WallBlockDeath>();

        rb = gameObject.GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        playerPos = player.transform;
        // Keeping its own z while matching the player's x and y holds the block in front of the
        // player.
        target = new Vector3(playerPos.position.x, playerPos.position.y, transform.position.z);
        transform.position = target;
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            // WallBlockDeath sets nextToRemove to the list count every Update, so the bound starts
            // at 1. After the first Remove it drops to 0, so the body runs once. Destroy only
            // takes effect at frame end, so transform can still be read afterwards.
            for (int i = 0; i < deathBlock.firewallBalls.Count - deathBlock.nextToRemove + 1; i++)
            {
                deathBlock.firewallBalls.Remove(gameObject);
                Destroy(gameObject);
                Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z);
                maxHealth -= bulletDamage;
                textmesh.SetText(bulletDamage.ToString());
                Instantiate(DamageTextNum, pos, Quaternion.Euler(90, 0, 0));
            }
        }
    }
}
