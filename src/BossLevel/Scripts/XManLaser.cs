/*
 * Damages the player with bulletDamage on each trigger entry and destroys itself lifetime seconds
 * after Start.
 */
using UnityEngine;

public class XManLaser : MonoBehaviour
{
    public int bulletDamage;
    Player playerScript;
    public float lifetime;
    XManFSM xManScript;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, lifetime);
        xManScript = GetComponentInParent<XManFSM>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
        }
    }
}
