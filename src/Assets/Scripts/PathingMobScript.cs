using System.Diagnostics;
using UnityEngine;
using UnityEngine.AI;
using TMPro;
using AK.Wwise;

public class PathingMobScript : MonoBehaviour
{
    // Enum Usage
    [HideInInspector] public enum EnemyEnum { ShellNode, SpeedNode, TankNode, SplittingNode, PulsatingNode, Leech, BoomBox, MineDropper, Blocker, KeyRunner}

    // Basic Variables
    [Header("Basic Stats")]
    public bool indestructable;
    public float maxHealth;
    public float armour;
    public bool immobile;
    public float moveSpeed; //The speed the enemies will move
    public float strafeSpeed; //The speed the enemies will go when atacking the player
    public float turningSpeed;
    public bool dieOnCollision;
    public bool damageOnCollision;
    public int collisionDamage;

    // Public GameObjects
    [Header("Public GOs")]
    public GameObject[] movePoints; //All the areas for the autonomous units to move to go to. Essentially Path Determination
    public TextMeshPro textmesh;
    public Transform DamageTextNum;
    public GameObject deathExplosion;

    [HideInInspector] public float currentHealth;
    GameObject model;
    NavMeshAgent agent;
    [HideInInspector] public GameObject player;
    bool isMoving; //Lets the update know if its moving
    float distanceToPlayer; //Will determian if the enemy should be atacking or moving
    float fireRate;
    GameObject dropObject;
    RandomDrop dropScript;
    JsonStatsManager stats;

    public float nextMovePointCushion = 0.5f;  

    int currentPoint;
    int maxPoint;

    [HideInInspector] public EnemyEnum enemyType;

    //Shell Node
    [HideInInspector] public float shellNodeRotateSpeed;
    [HideInInspector] public bool isRotating;

    // Speed & Tank Node
    [HideInInspector] public float attackRange;
    [HideInInspector] public float attackSpeed;
    [HideInInspector] public GameObject bullet;
    [HideInInspector] public GameObject bulletSpawnPointOne;

    // Speed Node
    [HideInInspector] public bool speedTierThree;
    [HideInInspector] public GameObject bulletSpawnPointTwo;

    // Speed, Tank & Pulsating Node
    [HideInInspector] public float bulletSpeed;
    [HideInInspector] public float bulletDamage;

    // Splitting Node
    [HideInInspector] public GameObject splitSpawnOne;
    [HideInInspector] public GameObject splitSpawnTwo;
    [HideInInspector] public bool splittingTierTwo;
    [HideInInspector] public GameObject splitSpawnThree; //the tier two spawning points for the splitting nodes
    [HideInInspector] public GameObject splitSpawnFour;
    [HideInInspector] public GameObject spawnedObject;

    //Leech
    [HideInInspector] public bool leechTierTwo;
    [HideInInspector] public bool leechTierThree;
    [HideInInspector] public GameObject deathBullet;
    [HideInInspector] public float coneOffset; //Angle between the mulit shots boundires   
    [HideInInspector] public int numberOfDeathBullets;

    //All bullet lifespans start at the time to death, and then get smaller as uptime happens.
    [HideInInspector] public float bulletTimeToDeath = 2f;

    //Boom Box Variables
    [HideInInspector] public GameObject BBPushArea;
    [HideInInspector] public bool playerInPushArea;
    [HideInInspector] public float pushForce;

    //Keyrunner Variables
    [HideInInspector] public GameObject keyRunnerKey;
    
    //Mine Dropper Variables
    [HideInInspector] public GameObject mineLocation;

    // Start is called before the first frame update
    void Start()
    {
        //Assigning player
        player = GameObject.FindGameObjectWithTag("Player");

        agent = GetComponent<NavMeshAgent>();
        agent.speed = moveSpeed;

        //finding the model
        foreach (Transform child in transform)
        {
            if (child.CompareTag("Model"))
            {
                model = child.gameObject;
                break; //we shouldeve found, no point looping anymore
            }
        }

        currentHealth = maxHealth;
        dropScript = player.GetComponentInChildren<RandomDrop>();
      stats = FindObjectOfType<JsonStatsManager>();

        maxPoint = movePoints.Length;
        agent.angularSpeed = 0;
        
    }

    // Update is called once per frame
    void Update()
    {
        if(immobile == true){
            agent.isStopped = true;
        }else{
            agent.isStopped = false;
        }

        if (currentHealth <= 0)
        {
            Death(); //call the destroy method
        }

        distanceToPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);

        fireRate -= Time.deltaTime;
        LookAtTarget(movePoints[currentPoint]); //Everytime will face the forward point of it's immediate goal
        Path(); //Call the path method everytime

        //SHOOTING PART

        //If the enemy type is a Shell Node it will move and chase the player
        if (enemyType == EnemyEnum.ShellNode || enemyType == EnemyEnum.SplittingNode)
        {
            if (isMoving && currentHealth > 0)
            {
                LookAtTarget(player);
                agent.destination = player.transform.position;
            }

            if (enemyType == EnemyEnum.ShellNode)
            {
                if (isRotating)
                {
                    model.transform.Rotate(shellNodeRotateSpeed, 0, 0);
                }
            }

        }

        //Checks to see if it's speed, tank or pulsating. If the enemy is a node shooter, then the eemy will check and enter a certain state
        if (enemyType == EnemyEnum.SpeedNode || enemyType == EnemyEnum.TankNode || enemyType == EnemyEnum.PulsatingNode || enemyType == EnemyEnum.BoomBox)
        {
            if (isMoving)
            {   
                    agent.angularSpeed = 0;
                if(enemyType == EnemyEnum.BoomBox && currentHealth > 0){
                    LookAtTarget(player);
                    agent.speed = moveSpeed; //there might be issues in the future because of this but, that doesn't exists yet.... I think
                    Shoot();
                }else if (distanceToPlayer > attackRange && currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.speed = moveSpeed; //there might be issues in the future because of this but, that doesn't exists yet.... I think
                }
                else if (distanceToPlayer < attackRange)
                {
                    LookAtTarget(player);
                    if (strafeSpeed >= 0 && currentHealth > 0)
                    {
                        agent.speed = strafeSpeed;
                    }
                    Shoot();
                }
            }
        }

        if (enemyType == EnemyEnum.MineDropper)
        {
            Shoot();
        }

    }

    public void Path()
    {
        if (enemyType == EnemyEnum.MineDropper)
        {
            if (currentHealth > 0)
            {
                agent.destination = movePoints[currentPoint].transform.position;
            }

            float dist = Vector3.Distance(gameObject.transform.position, movePoints[currentPoint].transform.position);

            //Either resets the point or changes the point to the next on in the list!
            if (dist < nextMovePointCushion)
            {
                currentPoint = Random.Range(0, movePoints.Length);
            }

            LookAtTarget(movePoints[currentPoint]);
            return;
        }
        if (currentHealth > 0)
        {
            agent.destination = movePoints[currentPoint].transform.position;
        }

        float distance = Vector3.Distance(gameObject.transform.position, movePoints[currentPoint].transform.position);

        //Either resets the point or changes the point to the next on in the list!

        if (distance < nextMovePointCushion)
        {
            if (currentPoint == maxPoint - 1)
            {
                currentPoint = 0; //reset to the first index so it can start moving back
            }
            else
            {
                currentPoint++; //incrament it
            }
        }
    }

    public void Death()
    {
        stats.AddKillToFile();

        switch (enemyType)
        {
            case EnemyEnum.SpeedNode:
                {
                    stats.AddSpeedNodeToFile();
                    break;
                }
            case EnemyEnum.ShellNode:
                {
                    stats.AddShellNodeToFile();
                    break;
                }
            case EnemyEnum.TankNode:
                {
                    stats.AddTankNodeToFile();
                    break;
                }
            case EnemyEnum.Leech:
                {
                    stats.AddLeechNodeToFile();
                    break;
                }
            case EnemyEnum.PulsatingNode:
                {
                    stats.AddPulsatingNodeToFile();
                    break;
                }
            case EnemyEnum.BoomBox:
                {
                    stats.AddBoomBoxToFile();
                    break;
                }
            case EnemyEnum.MineDropper:
                {
                    stats.AddMineDropperToFile();
                    break;
                }
            case EnemyEnum.Blocker:
                {
                    stats.AddBlockerToFile();
                    break;
                }
            case EnemyEnum.KeyRunner:
                {
                    stats.AddKeyRunnerToFile();
                    break;
                }
        }

        dropObject = dropScript.Roll(); //Uses the roll method of the random Drop script
        player.GetComponent<Skills>().AddRFStack();
        player.GetComponent<Skills>().attackRFCountDown = 5;

        if (dropObject != null)
        {
            Instantiate(dropObject, gameObject.transform.position, gameObject.transform.rotation); //The random drop will spawn on death
        }

        if (enemyType == EnemyEnum.SplittingNode)
        {
            stats.AddSplitingNodeToFile();
            GameObject clone1 = Instantiate(spawnedObject, splitSpawnOne.transform.position, splitSpawnOne.transform.rotation);
            GameObject clone2 = Instantiate(spawnedObject, splitSpawnTwo.transform.position, splitSpawnTwo.transform.rotation);
            clone1.GetComponent<BaseMobScript>().MoveToPlayer();
            clone2.GetComponent<BaseMobScript>().MoveToPlayer();

            if (splittingTierTwo == true)
            {
                GameObject clone3 = Instantiate(spawnedObject, splitSpawnThree.transform.position, splitSpawnThree.transform.rotation);
                GameObject clone4 = Instantiate(spawnedObject, splitSpawnFour.transform.position, splitSpawnFour.transform.rotation);
                clone3.GetComponent<BaseMobScript>().MoveToPlayer();
                clone4.GetComponent<BaseMobScript>().MoveToPlayer();
            }
        }

        if (enemyType == EnemyEnum.Leech && leechTierThree == true)
        {
            float offset = coneOffset; //max is 30
            Quaternion bulletAngle = Quaternion.Euler(0, coneOffset, 0);

            for (int i = 0; i < numberOfDeathBullets; i++)
            {
                GameObject clone1 = Instantiate(deathBullet, bulletSpawnPointOne.transform.position, bulletAngle);
                offset = offset + ((180 - (coneOffset * 2)) / (numberOfDeathBullets - 1));
                bulletAngle = Quaternion.Euler(0, offset, 0);
            }
        }

        if (enemyType == EnemyEnum.KeyRunner)
        {
            Instantiate(keyRunnerKey, gameObject.transform.position, gameObject.transform.rotation); //Spawns the KEYYYYY  
        }


        Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation); //This explodes
        AkSoundEngine.PostEvent("Play_DeathSound", gameObject);
        Destroy(gameObject);
        player.GetComponent<Skills>().RemoveAggro();
    }

    public void Shoot()
    {
        if (enemyType == EnemyEnum.SpeedNode || enemyType == EnemyEnum.TankNode || enemyType == EnemyEnum.PulsatingNode || enemyType == EnemyEnum.Leech || enemyType == EnemyEnum.BoomBox)
        {
            if (fireRate <= 0)
            {
                if (enemyType == EnemyEnum.BoomBox)
                {
                    BoomBoxPush();
                }
                else
                {
                    GameObject clone1 = Instantiate(bullet, bulletSpawnPointOne.transform.position, bulletSpawnPointOne.transform.rotation, gameObject.transform);
                    AkSoundEngine.PostEvent("Play_EnemyBullet", gameObject);

                    if (enemyType == EnemyEnum.SpeedNode && speedTierThree == true)
                    {
                        GameObject clone2 = Instantiate(bullet, bulletSpawnPointTwo.transform.position, bulletSpawnPointTwo.transform.rotation, gameObject.transform);
                    }
                    fireRate = attackSpeed; //reset the clock
                }
            }
        }

        if (enemyType == EnemyEnum.MineDropper)
        {
            if (fireRate <= 0)
            {
                GameObject clone = Instantiate(bullet, mineLocation.transform.position, mineLocation.transform.rotation);
                fireRate = attackSpeed; //reset the clock
            }
        }
    }

    public void BoomBoxPush()
    {
        if (playerInPushArea == true)
        {
            AkSoundEngine.PostEvent("Play_BoomBox", gameObject);
            Vector3 start = transform.position - player.transform.position;
            Vector3 forceDir = -start.normalized;

            Rigidbody rigidPlayer = player.GetComponent<Rigidbody>();
            rigidPlayer.AddForce(forceDir * pushForce); //applies the force
            fireRate = attackSpeed; //reset the clock
        }
    }

    public float GetCurrentHealth()
    {
        return currentHealth;
    }

    public bool GetIsMoving()
    {
        if (isMoving == true)
            return true;

        return false;
    }

    //Method to apply damage after the armour reduction
    public void ApplyDamage(float damage)
    {
        if (indestructable == false)
        {
            Vector3 offset = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.5f, gameObject.transform.position.z + 0.3f);
            float totalDamage = ArmourReduction(damage);

            currentHealth = currentHealth - totalDamage;

            textmesh.SetText(totalDamage.ToString("f0")); //psectifies 0 decimal places
            Instantiate(DamageTextNum, offset, Quaternion.Euler(90, 0, 0));

            UnityEngine.Debug.LogError("Text Should Say " + totalDamage.ToString("f0"));
        }
    }

    public float ArmourReduction(float damage)
    {
        float percentReduction = this.armour / (this.armour + 75);
        float tempDamage = damage * percentReduction;
        damage -= tempDamage;

        return damage;
    }    

    //Making the enemy's move
    public void MoveToPlayer()
    {
        isMoving = true;
    }

    //Just picks a game object and looks at it
    //Using roation because Slerping with Quaternions is funny
    public void LookAtTarget(GameObject targetGO)
    {
        Vector3 direction = targetGO.transform.position - transform.position;
        direction.y = 0;

        Quaternion lookRotation = Quaternion.LookRotation(direction); //create a brand new rotation for objectGO focus
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * turningSpeed); //The "Math" Slerp rotation = current Qaternion, lookRotation = new one to rotate too, 
    }
}
