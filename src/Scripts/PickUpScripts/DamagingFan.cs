/*
 * Damages the player standing in the fan's trigger, at most once per rateOfDamage seconds, and
 * starts the fan sound in Start.
 */
using UnityEngine;

public class DamagingFan : MonoBehaviour
{

    Player playerScript;
    public float rateOfDamage;
    private float rateOfDamageTimer;
    public int damage;

    void Start()
    {
        rateOfDamageTimer = rateOfDamage;
        AkSoundEngine.PostEvent("Play_Fan", gameObject);
    }

    private void Update()
    {
        // The countdown continues while the player is away, so the first contact after a pause
        // damages at once.
        rateOfDamageTimer -= Time.deltaTime;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            if (rateOfDamageTimer <= 0)
            {
                rateOfDamageTimer = rateOfDamage;
                playerScript.ApplyDamage(damage);
            }
        }
    }

}
