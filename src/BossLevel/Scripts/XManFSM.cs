/*
 * Runs a spinning boss. FixedUpdate turns it about the y axis while the game is not paused. Update
 * steps a state machine that waits in Idle once, then moves along looping waypoints and takes a
 * one-frame Shoot every attackSpeed seconds. Shoot spawns bullets and switches the lasers on;
 * Update times how long they stay on and off, and Laser draws them and applies their damage.
 * xManHitBox lowers the public currentHealth, and at zero the Death coroutine plays an explosion
 * and destroys the boss.
 */
using System.Collections;
using UnityEngine;

public class XManFSM : MonoBehaviour
{
    public enum State
    {
        Idle,
        MoveNext,
        Shoot
    }

    
    [Header("Stats")]
    public float maxHealth;

    public float rotateSpeed;
    public float moveSpeed;

    //shootTimers
    public float attackSpeed;
    public float idleTimer;
    public float laserTimer = 0.2f;
    public float laserOffTimer = 2f;
    public bool isImmobile;
    public bool shootBullets;
    public bool shootLasers;

    [Header("Game Objects")]
    public GameObject bullet;
    public GameObject laser;
    public GameObject[] shootPos;
    public GameObject[] movePoints;
    public GameObject deathExplosion;

    //Data

    public float currentHealth;

    int currentPoint;
    int maxPoint;
    /// <summary>
    /// Starts at zero, so the first Shoot follows the first MoveNext frame. It is refilled from
    /// attackSpeed each time.
    /// </summary>
    float attSpdTimer;

    // Laser
    public float laserWidth;
    public float laserLength;
    public float laserDamage;
    LineRenderer laserLineRenderer;
    bool lasering;
    float internalLaserTimer;
    float internalLaserOffTimer;
    public bool laserAlwaysOn;

    //FSM

    State currentState;

    // Start is called before the first frame update
    void Start()
    {
        currentState = State.Idle;

        maxPoint = movePoints.Length;

        currentHealth = maxHealth;

        internalLaserTimer = laserTimer;
        internalLaserOffTimer = laserOffTimer;
    }

    void FixedUpdate()
    {
        if(PauseMenu.instance.gameIsPaused == false){
            // rotateSpeed is measured in degrees per physics step, not per second.
            gameObject.transform.Rotate(0f, rotateSpeed, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //FSM
            switch (currentState)
            {
                case State.Idle:
                    Idle();
                    break;
                case State.MoveNext:
                    MoveNext();
                    break;
                case State.Shoot:
                    Shoot();
                    break;
            }

        
        if (lasering)
        {
            internalLaserTimer -= Time.deltaTime;
            Laser();
        }

        // Example with laserTimer 0.2 and laserOffTimer 2: the beams show for about 0.2 seconds,
        // then stay off for 2 seconds before the timers refill. With laserAlwaysOn this block
        // never runs, so the lasers stay on once started.
        if(internalLaserTimer <= 0 && !laserAlwaysOn)
        {
            internalLaserOffTimer -= Time.deltaTime;
            lasering = false;

            foreach (GameObject g in shootPos)
            {
                laserLineRenderer = g.GetComponent<LineRenderer>();
                laserLineRenderer.enabled = false;
            }

            if(internalLaserOffTimer <= 0)
            {
                internalLaserTimer = laserTimer;
                internalLaserOffTimer = laserOffTimer;
            }
        }
     

        if (currentHealth <= 0)
        {
            StartCoroutine(Death());
        }

        // Checked every frame because MoveNext indexes movePoints unless isImmobile is set.
        if(movePoints.Length == 0 && isImmobile == false)
        {
            Debug.LogError("Not immobile and no move points");
        }    
    }

    void Idle()
    {
        // Counts down the inspector value itself, and no state returns to Idle, so this wait
        // happens only once.
        idleTimer -= Time.deltaTime;
        if (idleTimer <= 0f)
        {
            currentState = State.MoveNext;
        }
    }

    void MoveNext()
    {
        attSpdTimer -= Time.deltaTime;

        if(isImmobile == false){
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, movePoints[currentPoint].transform.position, moveSpeed * Time.deltaTime);
        
        // Arrival means within 0.5 units; the index then wraps from the last waypoint back to 0.
        if (Vector3.Distance(gameObject.transform.position, movePoints[currentPoint].transform.position) < .5)
        {
            if (currentPoint == maxPoint - 1)
            {
                currentPoint = 0;
            }
            else
            {
                currentPoint++;
            }
        }
        }

        if (attSpdTimer <= 0f)
        {
            currentState = State.Shoot;
            attSpdTimer = attackSpeed;
        }
        
    }

    void Shoot()
    {
        foreach (GameObject g in shootPos)
            {
                if (shootBullets)
                {
                    Instantiate(bullet.transform, g.transform.position, g.transform.rotation);
                }

                if (shootLasers)
                {
                    // Only raises the flag; Update calls Laser each frame while the flag is set.
                    lasering = true;
                }
            }
            
        
        
        currentState = State.MoveNext;
    }

    public void Laser()
    {
        foreach (GameObject g in shootPos)
        {
            if (shootLasers)
            {
                // Each shoot position needs a LineRenderer; only its start width is set here.
                laserLineRenderer = g.GetComponent<LineRenderer>();

                laserLineRenderer.startWidth = laserWidth;

                var ray = new Ray(g.transform.position, g.transform.forward);
                var raycastHit = new RaycastHit();

                var endPosition = g.transform.position + (laserLength * g.transform.forward);

                // The beam stops at the first collider within laserLength; otherwise it is drawn
                // at full length. Damage is applied on every frame the player is hit, so the total
                // grows with frame rate and beam duration.
                if (Physics.Raycast(ray, out raycastHit, laserLength))
                {
                    endPosition = raycastHit.point;

                    if(raycastHit.transform.tag == "Player")
                    {
                        raycastHit.transform.GetComponent<Player>().ApplyDamage(laserDamage);
                    }
                    
                }

                laserLineRenderer.SetPosition(0, g.transform.position);
                laserLineRenderer.SetPosition(1, endPosition);
                laserLineRenderer.enabled = true;
            }

        }
    }

    IEnumerator Death()
    {
        yield return new WaitForSeconds(.5f);
        Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject);
    }
}
