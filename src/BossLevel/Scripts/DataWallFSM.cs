/*
 * Drives a wall boss that alternates between an Idle countdown and two volley patterns, Gap and
 * Half, fired from firingPositions. Separately from the state, Update picks one random wall
 * section every wallSectionTimer seconds. It marks that section active through DataWallHitBox, and
 * only the active section takes bullet damage. Bullets are spawned as children so DataWallShoot
 * can read damage and bulletSpeed from here. Health at or below zero forces Death, which destroys
 * the wall.
 */
using UnityEngine;

public class DataWallFSM : MonoBehaviour
{
    public enum State
    {
        Idle,
        Wave,
        Gap,
        Half,
        Death
    }

    public float damage;
    public float bulletSpeed;
    public Quaternion bulletSpawnRot;

    State currentState;

    public float health;
    float currentHealth;

    public GameObject[] wallSections;
    int curSection;
    public float wallSectionTimer;
    float internalWallSectionTimer;

    public GameObject bullet;

    [Tooltip("Left To Right Looking At Wall")]
    public GameObject[] firingPositions;
    float halfOfFirePos;

    public float halfPhaseTimer;
    float internalHalfPhaseTimer;
    public int halfNumberOfShots;
    int internalHalfNumberOfShots;
    public float halfShotTimer;
    float internalHalfShotTimer;

    public float gapPhaseTimer;
    float internalGapPhaseTimer;
    public int gapNumberOfShots;
    int internalGapNumberOfShots;
    public float gapShotTimer;
    float internalGapShotTimer;

    public State startState;
    // Start is called before the first frame update
    void Start()
    {
        currentState = startState;

        currentHealth = health;

        internalHalfPhaseTimer = halfPhaseTimer;
        internalHalfNumberOfShots = halfNumberOfShots;
        internalHalfShotTimer = halfShotTimer;

        internalGapPhaseTimer = gapPhaseTimer;
        internalGapNumberOfShots = gapNumberOfShots;
        internalGapShotTimer = gapShotTimer;

        // Integer division happens before the value is stored. For example, 7 positions give 3, so
        // the left half is 0 to 2 and the right half is 3 to 6.
        halfOfFirePos = firingPositions.Length / 2;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentHealth <= 0)
        {
            currentState = State.Death;
        }

        switch (currentState)
        {
            case State.Idle:
                Idle();
                break;
            case State.Wave:
                Wave();
                break;
            case State.Gap:
                Gap();
                break;
            case State.Half:
                Half();
                break;
            case State.Death:
                Death();
                break;
        }

        // Starts at zero, so the first section is chosen on the first frame. The integer
        // Random.Range excludes its maximum, which gives 0 to Length-1.
        internalWallSectionTimer -= Time.deltaTime;

        if (internalWallSectionTimer <= 0)
        {
            curSection = Random.Range(0, wallSections.Length);
            for (int i = 0; i < wallSections.Length; i++)
            {
                if (i == curSection)
                {
                    wallSections[i].GetComponent<DataWallHitBox>().SetActiveTrue();
                    Debug.Log("Active " + i);
                }
                else{
                    wallSections[i].GetComponent<DataWallHitBox>().SetActiveFalse();
                    Debug.Log("InActive " + i);
                }
            }
            internalWallSectionTimer = wallSectionTimer;
        }
    }

    /// <summary>
    /// Both timers count down together. Half wins when both have run out, and each resets only its
    /// own timer, so the other keeps its remaining time. Example with half 5 and gap 3: Gap comes
    /// after 3 seconds of Idle, then Half after 2 more.
    /// </summary>
    public void Idle(){
        internalHalfPhaseTimer -= Time.deltaTime;
        internalGapPhaseTimer -= Time.deltaTime;
        if(internalHalfPhaseTimer <= 0){
            internalHalfPhaseTimer = halfPhaseTimer;
            currentState = State.Half;
        }else if(internalGapPhaseTimer <= 0){
            internalGapPhaseTimer = gapPhaseTimer;
            currentState = State.Gap;
        }
    }

    public void Wave(){
        if(currentHealth <= 0)
        {
            currentState = State.Death;
        }
    }

    public void Gap(){
        if(currentHealth <= 0)
        {
            currentState = State.Death;
        }
        internalGapShotTimer -= Time.deltaTime;
        if(internalGapNumberOfShots > 0)
        {
            if(internalGapShotTimer <= 0)
            {
                // The integer Random.Range gives 1 to Length-2, so the three silent positions,
                // curGap-1 to curGap+1, always lie inside the array. Example with 8 positions and
                // curGap 4: positions 3 to 5 stay silent, while 0 to 2 and 6 to 7 fire.
                float curGap = Random.Range(1, firingPositions.Length-1);
                for(int i = 0; i < firingPositions.Length; i++)
                {
                    if(i == curGap-1 || i == curGap || i == curGap+1)
                    {
                        internalGapShotTimer = gapShotTimer;
                    }else{
                        Instantiate(bullet, firingPositions[i].transform.position, firingPositions[i].transform.rotation, gameObject.transform);
                        internalGapShotTimer = gapShotTimer;
                    }
                }
                internalGapNumberOfShots--;
            }
        }else if (internalGapNumberOfShots <= 0)
        {
            // One frame passes after the last volley before the count is restored and the wall
            // returns to Idle.
            internalGapNumberOfShots = gapNumberOfShots;
            currentState = State.Idle;
        }
    }

    public void Half(){
        if(currentHealth <= 0)
        {
            currentState = State.Death;
        }
        internalHalfShotTimer -= Time.deltaTime;
        // Volleys fire from the left half while the count is above halfNumberOfShots/2 (integer
        // division), then from the right half. Example with 5 shots: counts 5, 4 and 3 fire left,
        // and counts 2 and 1 fire right.
        if(internalHalfNumberOfShots > halfNumberOfShots/2)
        {
            if(internalHalfShotTimer <= 0)
            {
                
                for(int i = 0; i < halfOfFirePos; i++)
                {
                    Instantiate(bullet, firingPositions[i].transform.position, firingPositions[i].transform.rotation, gameObject.transform);
                    internalHalfShotTimer = halfShotTimer;
                }
                internalHalfNumberOfShots--;
            }
        }else if(internalHalfNumberOfShots > 0)
        {
            if(internalHalfShotTimer <= 0)
            {
                for(int i = firingPositions.Length-1; i >= halfOfFirePos; i--)
                {
                    Instantiate(bullet, firingPositions[i].transform.position, firingPositions[i].transform.rotation, gameObject.transform);
                    internalHalfShotTimer = halfShotTimer;
                }
                internalHalfNumberOfShots--;
            }
        }else if (internalHalfNumberOfShots <= 0)
        {
            internalHalfNumberOfShots = halfNumberOfShots;
            currentState = State.Idle;
        }
    }

    public void ApplyDamage(float damage){
        currentHealth = currentHealth - damage;
    }

    public void Death(){
        Destroy(gameObject);
    }
}
