/*
 * Runs a damageable spawner that keeps producing enemy prefabs at spawnPos. Update counts down
 * between spawns; when the countdown ends and isSpawning is true, the type and tier choose an
 * index into enemies. Spawn then shows a particle effect, waits spawnParticleLifetime across later
 * frames, creates the enemy and calls MoveToPlayer on it. EnemySpawnerDeath and EnemySpawnerFlee
 * find this script with GetComponentInParent; one lowers currentHealth and the other calls Flee.
 * In survival mode timed spawning is off, and the SurvivalSpawn coroutine is the way enemies
 * appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    /// <summary>
    /// Counted down frame by frame in Spawn, and also used as the WaitForSeconds delay in
    /// SurvivalSpawn, so changing it affects both spawn paths.
    /// </summary>
    public float spawnParticleLifetime = 1f; //1f is what should always be used, unless designers want to slow/speed the timer down

    public float maxHealth;
    /// <summary>
    /// Starts at maxHealth and is lowered by EnemySpawnerDeath; Update calls Death on the first
    /// frame it is at or below zero.
    /// </summary>
    public float currentHealth;

    //Variables for spawning
    public EnemyEnum enemyType;
    public enum EnemyEnum
    {
        ShellNode     /*0*/,
        SpeedNode     /*1*/,
        TankNode      /*2*/,
        SplittingNode /*3*/,
        PulsatingNode /*4*/
    }

    public EnemyTier enemyTier;

    public enum EnemyTier
    {
        TierOne   /*0*/,
        TierTwo   /*1*/,
        TierThree /*2*/
    }

    public bool finiteEnemies;
    /// <summary>
    /// Only read when finiteEnemies is true. With 3, the first two spawns lower the internal copy
    /// to 2 and then 1, and the third spawn calls Death, so three enemies appear; 0 and 1 both give
    /// one.
    /// </summary>
    public int numberOfSpawns;
    private int internalNumberOfSpawns;
    public float timeBetweenSpawns;
    private float internalTimeBetweenSpawns;

    public bool indestructableBool;
    public bool fleeBool;
    public float fleeSpeed;

    public GameObject spawnPos;
    private GameObject clone;
    public GameObject spawnParticleEffect;
    private float internalSpawnParticleLifetime;
    /// <summary>
    /// Keeps the particle effect to one per spawn cycle, even though Spawn runs every frame until
    /// the enemy appears.
    /// </summary>
    bool particleActive;


    bool survivalMode;

    /// <summary>
    /// Indexed by activeSpawn, so the order must be Shell tiers 0-2, Speed 3-5, Tank 6-8, Splitting
    /// 9-10 and Pulsating 11-13, which is 14 entries in all.
    /// </summary>
    public GameObject[] enemies;
    int activeSpawn;

    public bool isSpawning = true;

    BaseMobScript mobScript;
    GameObject player;
    private void Start()
    {
        // These overrides must come before internalNumberOfSpawns is copied below, or the finite
        // counter would keep the inspector value.
        if (GameObject.FindGameObjectWithTag("SurvivalMode") != null)
        {
            survivalMode = true;

            isSpawning = false;

            finiteEnemies = false; //use survival wave code
            timeBetweenSpawns = 0;
            numberOfSpawns = 0;
        }
        currentHealth = maxHealth;
        internalNumberOfSpawns = numberOfSpawns;
        internalSpawnParticleLifetime = spawnParticleLifetime;
        player = GameObject.FindGameObjectWithTag("Player");

        GameEvents.current.OnCancelAllSpawning += StopSpawn;
    }


    private void Update()
    {

        //Death on low health
        if (currentHealth <= 0)
        {
            Death();
        }
        // Keeps falling while spawning is off, so after SpawnStart a spawn cycle can begin at
        // once.
        internalTimeBetweenSpawns -= Time.deltaTime;
        // With timeBetweenSpawns 3 and lifetime 1, the particle appears at 0 s, the enemy near 1
        // s, the next particle near 4 s and the next enemy near 5 s. The condition stays true
        // while the particle timer runs, so Spawn is called every frame.
        if (isSpawning && internalTimeBetweenSpawns <= 0)
        {
            //Spawn node script
            switch (enemyType)
            {
                case EnemyEnum.ShellNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 0;
                            break;
                        case EnemyTier.TierTwo:
                            activeSpawn = 1;
                            break;
                        case EnemyTier.TierThree:
                            activeSpawn = 2;
                            break;
                    }
                    break;
                case EnemyEnum.SpeedNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 3;
                            break;
                        case EnemyTier.TierTwo:
                            activeSpawn = 4;
                            break;
                        case EnemyTier.TierThree:
                            activeSpawn = 5;
                            break;
                    }
                    break;
                case EnemyEnum.TankNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 6;
                            break;
                        case EnemyTier.TierTwo:
                            activeSpawn = 7;
                            break;
                        case EnemyTier.TierThree:
                            activeSpawn = 8;
                            break;
                    }
                    break;
                // There is no TierThree case, so that combination leaves activeSpawn at its
                // previous value (0 before any spawn).
                case EnemyEnum.SplittingNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 9;
                            break;
                        case EnemyTier.TierTwo:
                            activeSpawn = 10;
                            break;
                    }
                    break;
                case EnemyEnum.PulsatingNode:
                    switch (enemyTier)
                    {
                        case EnemyTier.TierOne:
                            activeSpawn = 11;
                            break;
                        case EnemyTier.TierTwo:
                            activeSpawn = 12;
                            break;
                        case EnemyTier.TierThree:
                            activeSpawn = 13;
                            break;
                    }
                    break;
            }
            Spawn();
        }
    }


    public float GetCurrentHP()
    {
        return currentHealth;
    }

    public void SpawnStart()
    {
        isSpawning = true;
    }

    public void StopSpawn()
    {
        isSpawning = false;
    }

    //AI for Flee
    //AI Enemies will start to move away from the player
    public void Flee()
    {
        if (fleeBool)
        {
            // A negative maxDistanceDelta makes MoveTowards move away from the target. Because the
            // target keeps this object's y, the spawner retreats horizontally at fleeSpeed units
            // per second.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.transform.position.x, transform.position.y,
            player.transform.position.z), -1f * fleeSpeed * Time.deltaTime);
        }
    }

    private void Death()
    {
        // Unsubscribing first stops the event from calling StopSpawn on a destroyed object.
        GameEvents.current.OnCancelAllSpawning -= StopSpawn;
        Destroy(this.gameObject);
    }

    private void Spawn()
    {
        if (!particleActive)
        {
            //Particle effect
            Instantiate(spawnParticleEffect, spawnPos.transform.position, spawnPos.transform.rotation);
            particleActive = true;
        }

        internalSpawnParticleLifetime -= Time.deltaTime;
        if (internalSpawnParticleLifetime <= 0)
        {

            clone = Instantiate(enemies[activeSpawn], spawnPos.transform.position, spawnPos.transform.rotation);
            mobScript = clone.gameObject.GetComponent<BaseMobScript>();
            mobScript.MoveToPlayer();

            internalTimeBetweenSpawns = timeBetweenSpawns;
            if (finiteEnemies)
            {
                if (internalNumberOfSpawns > 1)
                {
                    internalNumberOfSpawns -= 1;
                }
                else
                {
                    Death();
                }
            }
            internalSpawnParticleLifetime = spawnParticleLifetime;
            particleActive = false;
        }
    }

    /// <summary>
    /// Spawns one named enemy. It ignores isSpawning and the finite counter, and it raises
    /// SpawnedEnemy when GameManager reports survival mode.
    /// </summary>
    public IEnumerator SurvivalSpawn(string enemyString)
    {
        if (GameManager.instance.survival)
        {
                    GameEvents.current.SpawnedEnemy();
        }
        // Names map to fixed slots: Shell 0, Speed 5, Tank 6, Split 10, Pulse 12. A name that
        // matches none keeps the last activeSpawn.
        if (enemyString == "Shell")
        {
            activeSpawn = 0;
        }
        if (enemyString == "Speed")
        {
            activeSpawn = 5;
        }
        if (enemyString == "Tank")
        {
            activeSpawn = 6;
        }
        if (enemyString == "Split")
        {
            activeSpawn = 10;
        }
        if (enemyString == "Pulse")
        {
            activeSpawn = 12;
        }

        Instantiate(spawnParticleEffect, spawnPos.transform.position, spawnPos.transform.rotation);
        yield return new WaitForSeconds(spawnParticleLifetime);
        clone = Instantiate(enemies[activeSpawn], spawnPos.transform.position, spawnPos.transform.rotation);
        mobScript = clone.gameObject.GetComponent<BaseMobScript>();
        mobScript.MoveToPlayer();
        StopCoroutine(SurvivalSpawn(enemyString));
    }
}
