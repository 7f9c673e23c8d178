/*
 * Fires a bullet that starts as a child of an enemy and takes its speed, damage and lifetime from
 * that enemy's BaseMobScript in Start. It then flies straight on its own until it hits something
 * or its lifetime runs out. Player and Armada colliders take damage; Afterburner colliders are
 * passed through; anything else only stops it with sparks.
 */
using UnityEngine;

public class SpeedNodeShoot : MonoBehaviour
{
    BaseMobScript mobScript;
    public GameObject sparks;
    private Rigidbody bullet;
    private float bulletSpeed;
    private float bulletTimeToDeath = 2f;
    private float bulletDamage;

    Player playerScript;

    

    void Start()
    {
        mobScript = GetComponentInParent<BaseMobScript>();
        bulletSpeed = mobScript.bulletSpeed;
        bulletDamage = mobScript.bulletDamage;
        bulletTimeToDeath = mobScript.bulletTimeToDeath;

        // Detaching has to come after GetComponentInParent, because the mob lookup needs the
        // parent. Without it, the bullet would move with the enemy.
        gameObject.transform.parent = null;

        bullet = GetComponent<Rigidbody>();
        // Local +Z is turned into world space, so a speed of 20 sends the bullet 20 units per
        // second along its own facing.
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));
        Destroy(gameObject, bulletTimeToDeath);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
            Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
        else if (other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
            Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
        else if (other.gameObject.CompareTag("Afterburner"))
        {
            // The bullet stays alive here, with no sparks.
            return;
        }
        else
        {
            Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
    }
}
