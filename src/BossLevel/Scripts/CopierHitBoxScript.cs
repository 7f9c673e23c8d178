/*
 * Passes collisions on the boss's hitbox to the parent CopierFSM. Player bullets deal their
 * bulletDamage and are destroyed. Contact with the player calls ChargeHit, which only hurts in
 * Phase2.
 */
using UnityEngine;

public class CopierHitBoxScript : MonoBehaviour
{
    CopierFSM copierScript;
    Shoot bulletScript;
    float bulletDamage;
    
    GameObject hit;
    
    // Start is called before the first frame update
    void Start()
    {
        copierScript = GetComponentInParent<CopierFSM>();
    }

    void OnCollisionEnter(Collision collision) //Collider
    {
        Debug.Log("CopyHit1");
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            hit = collision.gameObject;
            bulletScript = hit.GetComponent<Shoot>();
            bulletDamage = bulletScript.bulletDamage;
            copierScript.ApplyDamage(bulletDamage);
            Destroy(hit);
        }

        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("CopyHit");
            copierScript.ChargeHit();
        }
    }
}
