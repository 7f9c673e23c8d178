/*
 * Runs a ringed boss that is worn down one ring at a time. currentHealth belongs to the active
 * ring, and when it reaches zero, RingDeath destroys that ring and loads the next one. After the
 * last ring it destroys the whole boss. Separately, an attack cycle alternates NoAttack pauses
 * with NormalSpin volleys from the active ring's fire positions. Bullets are spawned as children
 * so TOMShoot can read damage and bulletSpeed.
 */
using UnityEngine;

public class TOMFSM : MonoBehaviour
{

    public enum AttackState
    {
        NoAttack,
        NormalSpin
    }
    public enum RingState{
        Core,
        Ring1,
        Ring2,
        Ring3,
    }

    RingState curRingState = RingState.Ring3;
    public MultiDimensionalInt[] rings;
    GameObject currentRing;
    float currentHealth;
    GameObject[] currentFirePos;
    int ringsDestroyed;
    int totalRings;

    AttackState curAttackState;

    public GameObject bullet;
    public float damage;
    public float bulletSpeed;

    public float idleTimer;
    float internalIdleTimer;

    public float timeInNormalAttack;
    float internalTimeInNormalAttack;
    public float normalFireRate;
    float internalNormalFireRate;

    // Start is called before the first frame update
    void Start()
    {
        totalRings = rings.Length;
        GetRingFromArray();
        internalIdleTimer = idleTimer;
        internalTimeInNormalAttack = timeInNormalAttack;
        internalNormalFireRate = normalFireRate;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentHealth <= 0f)
        {
            RingDeath();
        }

        switch (curAttackState)
        {
            case AttackState.NoAttack:
                NoAttack();
                break;
            case AttackState.NormalSpin:
                NormalSpin();
                break;
        }
    }

    public void NoAttack()
    {
        internalIdleTimer -= Time.deltaTime;
        if(internalIdleTimer <= 0f)
        {
            curAttackState = AttackState.NormalSpin;
            internalIdleTimer = idleTimer;
        }
    }

    public void NormalSpin()
    {
        internalTimeInNormalAttack -= Time.deltaTime;
        internalNormalFireRate -= Time.deltaTime;
        // The end check comes before the firing check, so a volley due on the last frame still
        // fires. The fire-rate countdown keeps its leftover time across pauses.
        if(internalTimeInNormalAttack <= 0f)
        {
            curAttackState = AttackState.NoAttack;
            internalTimeInNormalAttack = timeInNormalAttack;
        }

        if(internalNormalFireRate <= 0f)
        {
            foreach (GameObject fp in currentFirePos)
        {          
            Instantiate
            (bullet, fp.transform.position, 
            fp.transform.rotation, 
            gameObject.transform);
        }
        internalNormalFireRate = normalFireRate;
        }
    }

    public void GetRingFromArray(){
        // Rings are used from the end of the array: with 3 rings, the indices go 2, 1, 0 as
        // ringsDestroyed counts 0, 1, 2.
        currentRing = rings[totalRings-ringsDestroyed-1].ring;
        currentHealth = rings[totalRings-ringsDestroyed-1].health;
        currentFirePos = new GameObject[rings[totalRings-ringsDestroyed-1].firePos.Length];
        for(int i = 0; i < currentFirePos.Length; i++){
            currentFirePos[i] = rings[totalRings-ringsDestroyed-1].firePos[i];
        }
    }

    public void RingDeath(){
        ringsDestroyed++;
        // With 3 rings, the third death makes ringsDestroyed 3, which equals totalRings, so the
        // boss is destroyed and no ring is loaded.
        if(ringsDestroyed < totalRings)
        {
            Destroy(currentRing);
            GetRingFromArray();
        }
        else{
            Destroy(gameObject);
        }
    }
    
    public void ApplyDamage(float damage)
    {
        currentHealth = currentHealth - damage;
    }
}
