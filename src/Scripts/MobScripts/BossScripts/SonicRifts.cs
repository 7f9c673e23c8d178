/*
 * Expanding rift pulse that copies its damage from the player's Skills.riftDamage at start, widens
 * on X and Z every frame, and destroys itself when its lifetime runs out. Armada- and
 * Player-tagged bodies pass through it, because collision with them is disabled on first contact.
 */
using UnityEngine;

public class SonicRifts : MonoBehaviour
{
    public float pulseDamage;
    public float lifetime;
    public float pulseSpeed;

    GameObject pulse;
    Player playerScript;
    Skills skillScript;
   

    // Start is called before the first frame update
    void Start()
    {
        // These overwrite any values set in the Inspector.
        lifetime = 1.5f;
        pulseSpeed = 0.1f;


        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        pulse = gameObject;
        playerScript = Player.GetComponent<Player>();
        skillScript = Player.GetComponent<Skills>();
        pulseDamage = skillScript.riftDamage;
    }

    // Update is called once per frame
    void Update()
    {
        lifetime -= Time.deltaTime;
        if (lifetime <= 0)
        {
            Destroy(pulse);
        }

        // Growth is per frame, not per second: 0.05 × 0.1 adds 0.005 each frame, so at 60 fps the
        // pulse grows by about 0.45 over its 1.5 s lifetime.
        transform.localScale += new Vector3(0.05f * pulseSpeed, 0f, 0.05f * pulseSpeed);
        pulse.transform.eulerAngles = new Vector3(0, pulse.transform.eulerAngles.y, pulse.transform.eulerAngles.z);

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Armada")) {
            Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), collision.gameObject.GetComponent<Collider>());
        }

        if (collision.gameObject.CompareTag("Player")) {
            Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), collision.gameObject.GetComponent<Collider>());
        }

    }



}
