using UnityEngine;

public class PulsatingNodeShoot : MonoBehaviour
{
    //Script Referances
    float pulseDamage;
    float pulseTimeToDeath;
    float pulseSpeed;

    GameObject pulse;

    Player playerScript;

    //Tier Three
    [Header("Tier Three Pulse Only")]
    public bool tierThree;
    public float slowTime;
    public float slowAmount;

    BaseMobScript mobScript; //Link to the mob script

    // Start is called before the first frame update
    void Start()
    {
        mobScript = GetComponentInParent<BaseMobScript>();
        pulseSpeed = mobScript.bulletSpeed;
        pulseDamage = mobScript.bulletDamage;
        pulseTimeToDeath = mobScript.bulletTimeToDeath;

        transform.parent = null;
        pulse = gameObject;

        Destroy(gameObject, pulseTimeToDeath);
    }

    // Update is called once per frame
    void Update()
    {
        pulseTimeToDeath -= Time.deltaTime; //Uptime

        //Destroy after the time to death (Unity does values in float seconds I believe so, Time Start at zero, and nothin before then)
        if (pulseTimeToDeath <= 0)
        {
           Destroy(pulse);
        }

        //Everytime the collider expands, there's a pula animation 
        transform.localScale += new Vector3(0.05f * pulseSpeed, 0, 0.05f * pulseSpeed); //Keeps the y axis the same
        pulse.transform.eulerAngles = new Vector3(0, pulse.transform.eulerAngles.y, pulse.transform.eulerAngles.z); //Keeps it flat on the ground, funny trick fellas
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player")) //if colliding with player 
        {
            playerScript = other.GetComponent<Player>(); //gets the component
            playerScript.ApplyDamage(pulseDamage); //taking damge
            
            //tier three ability
            if (tierThree == true && playerScript.isCurrentlySlowed == false)
            {
                playerScript.isCurrentlySlowed = true;
                playerScript.SlowStart(slowTime, slowAmount);
            }
        }

        if (other.gameObject.CompareTag("Armada")) //if colliding with an armada ship
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(pulseDamage);
            Destroy(gameObject); //destory the bullet
        }
    }
}
