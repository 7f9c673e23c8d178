using UnityEngine;

public class XManShoot : MonoBehaviour
{
    public float bulletSpeed = 20f;

    private Rigidbody bullet;
    public float bulletDamage;
    private Player playerScript;

    //shoot bullet infront of player based on bullet speed
    void Start()
    {
        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));

        Destroy(gameObject, 3f);
    }

    //if collider is player, damage player and destroy object
    private void OnTriggerEnter(Collider other)
    {
    if (other.gameObject.CompareTag("Player"))
    {
        playerScript = other.GetComponent<Player>();
        playerScript.ApplyDamage(bulletDamage);
        Destroy(gameObject);
    }
    }
}
