/*
 * Drives a tank-node grenade that reads its stats from the parent BaseMobScript, detaches, and
 * flies forward until a timed Destroy. Any trigger it enters consumes it. The player gets
 * knockback and damage, an ArmadaShip takes damage without the hit effect, and anything else only
 * shows the hit effect.
 */
using UnityEngine;

public class TankNodeShoot : MonoBehaviour
{
    public GameObject bulletHitVFX;

    private Rigidbody grenade;
    private float grenadeSpeed;
    private float grenadeTimeToDeath;
    private float grenadeDamage;
    private float grenadeForce;


    BaseMobScript mobScript;

    Player playerScript;
    private Rigidbody playerRB;


    void Start()
    {
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playerRB = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();

        mobScript = GetComponentInParent<BaseMobScript>();
        grenadeSpeed = mobScript.bulletSpeed;
        grenadeDamage = mobScript.bulletDamage;
        grenadeTimeToDeath = mobScript.bulletTimeToDeath;
        grenadeForce = mobScript.grenadeForce;

        gameObject.transform.parent = null;

        grenade = GetComponent<Rigidbody>();
        grenade.velocity = transform.TransformDirection(new Vector3(0, 0, grenadeSpeed));
        Destroy(gameObject, grenadeTimeToDeath);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The direction from grenade to player is normalised so knockback strength depends
            // only on grenadeForce, not on distance; an offset of (3,0,4) becomes (0.6,0,0.8).
            Vector3 dir = other.transform.position - transform.position;
            dir.Normalize();
            playerRB.AddForce(dir * grenadeForce);
            playerScript.ApplyDamage(grenadeDamage);
            Instantiate(bulletHitVFX, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
        else if (other.gameObject.CompareTag("Armada"))
        {
            ArmadaShip armadaScript = other.GetComponent<ArmadaShip>();
            Vector3 dir = other.transform.position - transform.position;
            dir.Normalize();
            playerRB.AddForce(dir * grenadeForce);
            armadaScript.ApplyDamage(grenadeDamage);
            Destroy(gameObject);
        }
        else
        {
            Instantiate(bulletHitVFX, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
    }

}
