/*
 * Moves a boss bullet and damages the player it touches. Start reads damage and speed from the
 * parent TOMFSM, so the bullet must be spawned as its child. It then sends the bullet along its
 * local x axis, unparents it and removes it after 3 seconds.
 */
using UnityEngine;

public class TOMShoot : MonoBehaviour
{
    Rigidbody bullet;
    float bulletSpeed;
    float bulletDamage;
    TOMFSM tomScript;
    Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        tomScript = GetComponentInParent<TOMFSM>();
        bulletDamage = tomScript.damage;
        bulletSpeed = tomScript.bulletSpeed;
        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(bulletSpeed, 0f, 0f));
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
