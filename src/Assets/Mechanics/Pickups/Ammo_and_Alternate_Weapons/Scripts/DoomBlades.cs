/*
 * Derives a blade's damage from the Player and Skills components on its parent, setting a base
 * value in Start and recomputing it every frame once enhancedDoomBlades is set.
 */
using UnityEngine;

public class DoomBlades : MonoBehaviour
{
    public float damage;

    private Player playerScript;
    private Skills skillScript;
    
    // Start is called before the first frame update
    void Start()
    {
        playerScript = transform.parent.gameObject.GetComponent<Player>();
        skillScript = transform.parent.gameObject.GetComponent<Skills>();
        damage = (playerScript.damage * 0.75f) + 8;
    }

    // Update is called once per frame
    void Update()
    {
        if (skillScript.enhancedDoomBlades)
        {
            if (!skillScript.BtM)
            {
                damage = (playerScript.damage * 0.75f) + 12;
            }
            if (skillScript.BtM)
            {
                // With player damage 20, the base is 23, enhanced without BtM is 27, and with BtM
                // it is 34.
                damage = (playerScript.damage * 0.9f) + 16;
            }
        }
    }
}
