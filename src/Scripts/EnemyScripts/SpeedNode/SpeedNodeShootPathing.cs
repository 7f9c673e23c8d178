/*
 * Drives a speed-node bullet: Start copies speed, damage and lifetime from the parent
 * PathingMobScript, detaches the bullet and fires it along its local forward axis. Hitting a
 * Player or Armada trigger deals damage, spawns sparks and removes the bullet. Other triggers are
 * ignored until the timed Destroy runs.
 */
using UnityEngine;

public class SpeedNodeShootPathing : MonoBehaviour
{
    PathingMobScript mobScript;
    private Rigidbody bullet;
    private float bulletSpeed;
    private float bulletTimeToDeath = 2f;
    private float bulletDamage;
    public GameObject sparks;


    Player playerScript;

    



    void Start()
    {
        mobScript = GetComponentInParent<PathingMobScript>();
        bulletSpeed = mobScript.bulletSpeed;
        bulletDamage = mobScript.bulletDamage;
        bulletTimeToDeath = mobScript.bulletTimeToDeath;

        // The values must be read through GetComponentInParent before this line; once detached,
        // the bullet moves independently of the shooter.
        gameObject.transform.parent = null;

        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));
        Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
        // bulletTimeToDeath's initializer of 2 is always replaced by the mob's value above.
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
        if (other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
            Instantiate(sparks, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
    }
}
