/*
 * Moves a wall bullet and damages the player it touches. Start reads damage and speed from the
 * parent DataWallFSM, so the bullet must be spawned as its child. It then sends the bullet along
 * its local forward axis, unparents it and removes it after 3 seconds.
 */
using UnityEngine;

public class DataWallShoot : MonoBehaviour
{
    Rigidbody bullet;
    float bulletSpeed;
    float bulletDamage;
    DataWallFSM dataWallScript;
    Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        dataWallScript = GetComponentInParent<DataWallFSM>();
        bulletDamage = dataWallScript.damage;
        bulletSpeed = dataWallScript.bulletSpeed;
        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0f, 0f, bulletSpeed));
        gameObject.transform.parent = null;
        Destroy(gameObject, 3.0f);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player")){
        playerScript = other.GetComponent<Player>();
        playerScript.ApplyDamage(bulletDamage);   
        Destroy(gameObject);
        }
    }
}
