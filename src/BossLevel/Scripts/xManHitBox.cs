/*
 * Subtracts each colliding player bullet's bulletDamage straight from the parent XManFSM's public
 * currentHealth, then destroys the bullet. XManFSM notices the drop in its own Update.
 */
using UnityEngine;

public class xManHitBox : MonoBehaviour
{
    XManFSM xManScript;
    Shoot bulletScript;
    float bulletDamage;
    
    GameObject hit;
    
    // Start is called before the first frame update
    void Start()
    {
        xManScript = GetComponentInParent<XManFSM>();
    }

    void OnCollisionEnter(Collision collision) //Collider
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            hit = collision.gameObject;
            bulletScript = hit.GetComponent<Shoot>();
            bulletDamage = bulletScript.bulletDamage;
            xManScript.currentHealth = xManScript.currentHealth - bulletDamage;
            Destroy(hit);
        }
    }
}
