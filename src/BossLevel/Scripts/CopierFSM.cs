/*
 * Runs a boss through timed states from Update. It counts down Idle once, then moves to the next
 * waypoint, then spawns a batch of minions. In Phase2 it also charges at the player before
 * spawning again. The phase is worked out after each frame's state step by comparing health with
 * half of maxHealth. Spawn reads it to choose between moving on and charging. CopierHitBoxScript
 * feeds in damage through ApplyDamage and player contact through ChargeHit. Once health drops to
 * zero, the Death coroutine plays an explosion and destroys the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CopierFSM : MonoBehaviour
{

    //Data

    public enum Phase
    {
        Phase1,
        Phase2
    }

    public float maxHealth;
    public float moveSpeed;
    public float rotateSpeed;
    public float spawningTime;
    public int totalSpawns;
    public int chargeDamage;
    public float timeInCharge;
    public float chargeSpeed;
    public float chargeWindUpTime;
    public float chargeCooldown;
    public float chargeHitForce;
    public GameObject deathExplosion;

    /// <summary>
    /// These are running countdowns, and the public values they copy are kept so each cycle can
    /// restore them. internalSpawningTime starts at zero, so the first minion appears on the first
    /// Spawn frame.
    /// </summary>
    private float internalSpawningTime;
    private float internalTimeInCharge;
    private float internalChargeWindUpTimer;
    private float internalChargeCooldown;
    /// <summary>
    /// Holds the distance moved in the current charge, which caps the charge at 100 units.
    /// </summary>
    private float distanceTraveled;


    public GameObject[] movePoints;
    /// <summary>
    /// Index of the waypoint being approached; it wraps back to 0 after the last of the maxPoint
    /// entries.
    /// </summary>
    int currentPoint;
    int maxPoint;

    float currentHealth;

    public GameObject[] spawnPos;

    public GameObject speedNode;
    Rigidbody rb;
    GameObject player;
    Player playerScript;

    int currentSpawns;

    Transform afterSpawnObj;
    BaseMobScript afterSpawnObjScript;

    bool ifAtWaypoint;

    public enum State
    {
        Idle,
        MoveNext,
        Spawn,
        Charge,
        Death
    }

    Phase currentPhase;

    Renderer copierRenderer;

    State currentState;

    public float idleTimer = 1f;
    [Header("Debug")]
    public bool isSpawning = true;

    // Start is called before the first frame update
    void Start()
    {
        currentState = State.Idle;

        rb = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();

        currentHealth = maxHealth;

        maxPoint = movePoints.Length;
        foreach (GameObject g in movePoints)
        {
            // Detaches the waypoints so they keep fixed world positions and do not move with the
            // boss.
            g.transform.parent = null;
        }

        internalTimeInCharge = timeInCharge;
        internalChargeWindUpTimer = chargeWindUpTime;
        internalChargeCooldown = chargeCooldown;

        if(isSpawning == false)
        {
            // When spawning is disabled, Spawn finds no spawns due and goes straight on to the
            // next state.
            totalSpawns = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (currentHealth <= 0 && currentState != State.Death)
        {
            currentState = State.Death;
            StartCoroutine(Death());
        }

        switch (currentState)
        {
            case State.Idle:
                Idle();
                break;
            case State.MoveNext:
                MoveNext();
                break;
            case State.Spawn:
                Spawn();
                break;
            case State.Charge:
                Charge();
                break;
            case State.Death:
                Death();
                break;
        }

        #region Phase Change
        // This runs after the state switch, so a state that reads currentPhase sees last frame's
        // value. For example, with maxHealth 100, health 50 is Phase1 and health 49.9 is Phase2.
        if (currentHealth >= maxHealth / 2)
        {
            currentPhase = Phase.Phase1;
        }
        else if (currentHealth < maxHealth / 2)
        {
            currentPhase = Phase.Phase2;
        }
        #endregion

    }

    void Idle()
    {
        // Counts down the inspector value itself, and no state returns to Idle, so this wait
        // happens only once.
        idleTimer -= Time.deltaTime;

        if(idleTimer <= 0)
        {
            currentState = State.MoveNext;
        }
    }

    void MoveNext()
    {
        // Arrival means within 0.5 units. The index advances at once, so the next MoveNext heads
        // for the following waypoint.
        if (Vector3.Distance(gameObject.transform.position, movePoints[currentPoint].transform.position) < .5)
        {
            ifAtWaypoint = true;
        }

        if (ifAtWaypoint)
        {
            if (currentPoint == maxPoint - 1)
            {
                currentPoint = 0;
            }
            else
            {
                currentPoint++;
            }

            ifAtWaypoint = false;

            currentState = State.Spawn;
        }
        else if (!ifAtWaypoint)
        {
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, movePoints[currentPoint].transform.position, moveSpeed * Time.deltaTime);
        }

    }

    void Spawn()
    {
        internalSpawningTime -= Time.deltaTime;

        if (internalSpawningTime <= 0)
        {

            if (currentSpawns < totalSpawns)
            {
                // currentSpawns % 2 alternates between the first two spawn positions (0, 1, 0,
                // ...), so spawnPos needs two entries once more than one spawn is due.
                afterSpawnObj = Instantiate(speedNode.transform, spawnPos[currentSpawns % 2].transform.position,
                spawnPos[currentSpawns % 2].transform.rotation);

                afterSpawnObjScript = afterSpawnObj.gameObject.GetComponent<BaseMobScript>();
                afterSpawnObjScript.MoveToPlayer();

                currentSpawns++;

                internalSpawningTime = spawningTime;
            }
            

            // Example with totalSpawns 3 and spawningTime 2: minions appear at 0, 2 and 4 seconds.
            // The timer is then refilled, so the next Spawn visit waits 2 seconds before its first
            // minion.
            if (currentSpawns >= totalSpawns)
            {
                currentSpawns = 0;
                internalSpawningTime = spawningTime;
                
                if(currentPhase == Phase.Phase1)
                {
                    currentState = State.MoveNext;
                }
                else
                {
                    currentState = State.Charge;
                }
            }
        }
    }

    void Charge()
    {
        internalChargeWindUpTimer -= Time.deltaTime; 

        if(internalChargeWindUpTimer > 0f) //Lockon Phase
        {
            Vector3 directionToPlayer = player.transform.position - this.transform.position;
            directionToPlayer.y = 0;    //puts y axis to zero so boss doesnt look up and down
            Quaternion lookRotation = Quaternion.LookRotation(directionToPlayer);
            this.transform.rotation = lookRotation;
        }

        if(internalChargeWindUpTimer <= 0) //Charge Phase
        {
            // The 100-unit cap is checked before each step, so a charge can pass it by at most one
            // frame's move. The boss moves along its own forward axis, which is fixed when the
            // wind-up ends.
            if(internalTimeInCharge > 0f && distanceTraveled < 100f) //chargeLockedIn
            {
                Vector3 startPosition = this.transform.position;
                transform.Translate(0,0, chargeSpeed * Time.deltaTime);
                distanceTraveled = distanceTraveled + Vector3.Distance(startPosition, this.transform.position);
            }

            internalTimeInCharge -= Time.deltaTime; 

            // Every charge value is reset at the end of the cooldown, so the next Phase2 charge
            // starts with a fresh wind-up.
            if(internalTimeInCharge <= 0f) //Cooldown Phase
            {
                internalChargeCooldown -= Time.deltaTime;
                if(internalChargeCooldown <= 0f)
                {
                    internalChargeWindUpTimer = chargeWindUpTime;
                    internalTimeInCharge = timeInCharge;
                    internalChargeCooldown = chargeCooldown;
                    distanceTraveled = 0f;
                    currentState = State.Spawn;
                }  
            }
        }
    }

    public void ChargeHit()
    {
        // Only the phase is checked. The push is opposite to the player's current velocity; if the
        // player stands still, the normalized vector is zero and no force is applied.
        if(currentPhase == Phase.Phase2)
        {
            playerScript.ApplyDamage(chargeDamage);
            Vector3 forceDirection;
            forceDirection = -playerScript.MyRb.velocity.normalized;
            playerScript.MyRb.AddForce(chargeHitForce * forceDirection, ForceMode.Impulse);
        }
        else{
            return;
        }
    }

    public void ApplyDamage(float damage)
    {
        currentHealth = currentHealth - damage;
    }

    IEnumerator Death()
    {
        yield return new WaitForSeconds(.5f);
        Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject);
    }
}
