/*
 * Passes each player bullet's bulletDamage to the parent HardDriveFSM on collision; the bullet
 * itself is not destroyed here.
 */
using UnityEngine;

public class HardDriveHitBox : MonoBehaviour
{
    HardDriveFSM hardDriveScript;

    void Start()
    {
        hardDriveScript = GetComponentInParent<HardDriveFSM>();
    }
    
    void OnCollisionEnter(Collision collision) //Collider
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            hardDriveScript.ApplyDamage(collision.gameObject.GetComponent<Shoot>().bulletDamage);
        }
    }
}
