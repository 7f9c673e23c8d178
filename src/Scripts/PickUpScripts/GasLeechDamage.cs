/*
 * On entry it deals leechDamage once, then leechDamage per second while the parent GasLeech's
 * shared damageTimer runs down.
 */
using UnityEngine;

public class GasLeechDamage : MonoBehaviour
{
    private Player thePlayer;
    private GameObject player;
    public float leechDamage;
    private GasLeech gasLeech;
    public bool takeDamage;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        thePlayer = player.gameObject.GetComponent<Player>();
        gasLeech = GetComponentInParent<GasLeech>();
    }

    // Update is called once per frame
    void Update()
    {
        if (takeDamage)
        {
            Debug.Log("Taking Dmg");
            gasLeech.damageTimer -= Time.deltaTime;
            thePlayer.ApplyDamage(leechDamage * Time.deltaTime);
        }
        // Only this timer ends the drain; leaving the trigger does not. After the first drain the
        // timer resets to 2, so with leechDamage 10 a later entry costs 10 plus about 20.
        if (gasLeech.damageTimer <= 0)
        {
            takeDamage = false;
            gasLeech.damageTimer = 2f;
        }
    }


    private void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            takeDamage = true;
            thePlayer.ApplyDamage(leechDamage);
        }
    }
}
