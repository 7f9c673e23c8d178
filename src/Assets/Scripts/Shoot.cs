using UnityEngine;

public class Shoot : MonoBehaviour
{
    public float bulletSpeed = 20f;
    public float lifeTime = 3f;
    // Hit effect the enemies spawn where the bullet lands
    public GameObject sparks;

    [HideInInspector]
    public float bulletDamage;

    // Takes the player's damage at the moment of firing (a critical hit has already raised it)
    void Awake()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            bulletDamage = player.GetComponent<Player>().damage;
        }
    }

    // Shoot the bullet forward based on bullet speed, gone after its lifetime
    void Start()
    {
        GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, bulletSpeed));
        Destroy(gameObject, lifeTime);
    }
}
