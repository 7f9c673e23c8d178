using UnityEngine;

public class LeechBullet : MonoBehaviour
{

    Rigidbody bullet;
    float bulletSpeed;
    float bulletDamage;
    float bulletTimeToDeath;

    //Script Refs
    BaseMobScript mobScript;
    Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        mobScript = GetComponentInParent<BaseMobScript>();
        bulletSpeed = mobScript.bulletSpeed;
        bulletDamage = mobScript.bulletDamage;
        bulletTimeToDeath = mobScript.bulletTimeToDeath;

        bullet = GetComponent<Rigidbody>();

        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));
        Destroy(gameObject, bulletTimeToDeath); //Lets the bullet not be infinite
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player")) //if colliding with player 
        {
            playerScript = other.GetComponent<Player>(); //gets the component
            playerScript.ApplyDamage(bulletDamage); //taking damge
            Destroy(gameObject); //destory the bullet
        }

        if (other.gameObject.CompareTag("Armada")) //if colliding with an armada ship
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
            Destroy(gameObject); //destory the bullet
        }
    }
}
