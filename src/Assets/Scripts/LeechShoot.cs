using UnityEngine;

public class LeechShoot : MonoBehaviour
{
    //Designer Changeable
    [Header("Designer Changeable")]
    public int bulletDamage;

    Player playerScript;

    //Start and Update not needed as no real time frame implementations need to take place
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Hit");
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(bulletDamage);
            Destroy(gameObject);
        }

        if (other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
            Destroy(gameObject);
        }
    }
}
