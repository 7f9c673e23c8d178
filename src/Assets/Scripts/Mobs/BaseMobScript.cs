/*
 * Drives a navmesh enemy node. Its enemy type chooses what Update does: chase, strafe or shoot.
 * ApplyDamage lowers health, and LateUpdate calls Death once health is zero or below. Death
 * records kill stats, rolls a drop, updates the player's skill stacks, spawns split children or a
 * leech bullet fan, and destroys the object. In survival, Awake scales maxHealth before Start
 * copies it into currentHealth, so that order matters. Movement waits for MoveToPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// GeneratorDeath implements this too, so a caller can damage either kind of target through one
/// method.
/// </summary>
public interface IDamagable
{
	void ApplyDamage(float amount);
}

public class BaseMobScript : MonoBehaviour, IDamagable
{

	/// <summary>
	/// enemyType selects the branches in Update, Shoot and Death. MineDropper, Blocker and
	/// KeyRunner have no Update or Shoot branch, so they only record stats when they die.
	/// </summary>
	public enum EnemyEnum
	{
		ShellNode = 0, SpeedNode = 1, TankNode = 2, SplittingNode = 3, PulsatingNode = 4, Leech = 5, BoomBox = 6, MineDropper = 7, Blocker = 8, KeyRunner = 9
	}
	
	[Header("Basic Stats")]
	public bool indestructable;
	public float maxHealth;
	/// <summary>
	/// In survival, SurvivalEnemyBalance builds maxHealth from this value, not from the inspector
	/// maxHealth.
	/// </summary>
	public float survHealth;
	/// <summary>
	/// Only Apply_Dam uses armour, through ArmourReduction; ApplyDamage subtracts the full amount.
	/// </summary>
	public float armour;

    public bool immobile;
    public float moveSpeed;
    public float strafeSpeed;
    public float turningSpeed;
    public bool dieOnCollision;
    public bool damageOnCollision;
    public int collisionDamage;


    [Header("Public GOs")]
    public GameObject DamageTextGO;
    public GameObject deathExplosion;
    [HideInInspector]
    public float currentHealth;
    private GameObject model;

    private NavMeshAgent agent;

    [HideInInspector]
    public GameObject player;
    /// <summary>
    /// This stays false until MoveToPlayer runs. BaseMobAggro calls it when the player enters the
    /// aggro trigger, and Death calls it at once on split children.
    /// </summary>
    private bool isMoving;

    private float distanceToPlayer;
    /// <summary>
    /// A countdown in seconds that Update lowers every frame. It starts at 0, so the first Shoot
    /// fires at once; each shot resets it to attackSpeed.
    /// </summary>
    private float fireRate;

    private GameObject dropObject;
    private RandomDrop dropScript;
    private JsonStatsManager stats;
    [HideInInspector]
    public EnemyEnum enemyType;

    private LevelManager survLevelManager;
    private bool survivalMode;
    [HideInInspector]
    public float bulletTimeToDeath = 2.0f;   


    [HideInInspector]
    public bool isASplitNode; //Marks a node that was spawned by a split node
    [HideInInspector]
    public float shellNodeRotateSpeed; //Used to rotate the root of the node on Y to look like a gear
    [HideInInspector]
    public bool isRotating;



    [HideInInspector]
    public float attackRange; //How close to player node stops and starts shooting
    [HideInInspector]
    public float attackSpeed; //Is used to delay enemy shooting
    
    [HideInInspector]
    public GameObject bullet; //Prefab of enemy bullet
    [HideInInspector]
    public GameObject bulletSpawnPointOne; //actually determine where bullet comes from
    [HideInInspector]
    public bool speedTierThree; //is used to make speed node shoot 2 bullets
    [HideInInspector]
    public GameObject bulletSpawnPointTwo; //used to shoot the second bullet from tiertwo of speed node
    [HideInInspector]
    public float bulletSpeed;
    [HideInInspector]
    public float bulletDamage;

    [HideInInspector]
    public float grenadeForce;
    

    

    [HideInInspector]
    public GameObject splitSpawnOne, splitSpawnTwo;//Used in split node, are the two spawn points parented to the node prefab
    [HideInInspector]
    public bool splittingTierTwo; //Allows the split node to create 2 more nodes on death
    [HideInInspector]
    public GameObject splitSpawnThree, splitSpawnFour; //spawn points for tier two of split node
    [HideInInspector]
    public GameObject spawnedObject; //Actual node to spawn on death


    [HideInInspector]
    public bool leechTierTwo;
    [HideInInspector]
    public bool leechTierThree;
    [HideInInspector]
    public GameObject deathBullet;
    [HideInInspector]
    public float coneOffset; //coneOffset is the starting angle of the death bullet spread
    [HideInInspector]
    public int numberOfDeathBullets;

    [HideInInspector]
    public GameObject BBPushArea; //a trigger cube
    [HideInInspector]
    public bool playerInPushArea; //Are they in the cube
    [HideInInspector]
    public float pushForce; 



	void Awake()
	{
		// Awake runs before Start, so the scaled maxHealth is in place when Start copies it into
		// currentHealth.
		if(GameManager.instance.survival) //scale stats to the current survival level
		{
			survivalMode = true;
			survLevelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
			SurvivalEnemyBalance(survLevelManager.currentLevel);
		}
	}

	
    // Start is called before the first frame update
    void Start()
    {

		if(GameObject.FindGameObjectWithTag("SurvivalMode") != null)
		{
			survivalMode = true;
		}

        player = GameObject.FindGameObjectWithTag("Player");
        agent = GetComponent<NavMeshAgent>();
        agent.speed = moveSpeed;


        
        

		// Only the first direct child tagged Model is kept; the shell node rotation turns it.
		foreach(Transform child in transform)
		{
			if(child.CompareTag("Model"))
			{
				model = child.gameObject;
				break;
			}
		}

        dropScript = player.GetComponentInChildren<RandomDrop>();
        stats = FindObjectOfType<JsonStatsManager>();

        currentHealth = maxHealth;

        // Death removes all three subscriptions, OnReset removes two, and OnNukePickup removes the
        // nuke and reload ones.
        GameEvents.current.OnReloadScene += OnReset;
        GameEvents.current.OnKillAllEnemies += DemoDeath;
        GameEvents.current.OnNukePickup += OnNukePickup;
    }

    /// <summary>
    /// This unhooks the kill-all and nuke handlers but stays subscribed to scene reload itself.
    /// </summary>
    public void OnReset()
    {
        GameEvents.current.OnKillAllEnemies -= DemoDeath;
        GameEvents.current.OnNukePickup -= OnNukePickup;
    }

	private void SurvivalEnemyBalance(float survivalLevel)
	{
		// Example: at level 4, healthInc is 1.6, so a survHealth of 100 gives maxHealth 160. A
		// bulletDamage of 10 becomes 11.2, and the ceiling rounds it up to 12.
		float healthInc = 1f + (survivalLevel * 0.15f);

		maxHealth = survHealth*healthInc;
		bulletDamage = bulletDamage*(1f + survivalLevel*0.03f);
		bulletDamage = Mathf.Ceil(bulletDamage);
	}

    void LateUpdate()
    {
        // Death runs here, after this frame's Update has had its effect on health.
        if (currentHealth <= 0)
        {
            Death();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A node off the navmesh is sent to 0 health and dies in LateUpdate of the same frame.
        if(!agent.isOnNavMesh)
        {
            currentHealth = 0;
        }

        if(immobile)
        {
             // Stopping the agent halts its path, but Update still turns the node and may still
             // shoot.
             agent.isStopped = true;
        }
        else
        {
            agent.isStopped = false;
        }


        distanceToPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
        // This keeps counting down even while the node is not shooting, so the next Shoot call
        // after the timer runs out fires at once.
        fireRate -= Time.deltaTime;
        
        if(enemyType == EnemyEnum.ShellNode || enemyType == EnemyEnum.SplittingNode)
        {
            if (isMoving == true)
            {
                if (currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.destination = player.transform.position;
                }
            }


            if (enemyType == EnemyEnum.ShellNode)
            {
                if (isRotating)
                {
                    //enable Rotation of model/TierZeroNode
                    model.transform.Rotate(shellNodeRotateSpeed, 0, 0);
                }
            }
        }






        // A BoomBox chases the player whatever the distance and calls Shoot every frame. The other
        // types close in until they are within attackRange, then strafe and shoot.
        if (enemyType == EnemyEnum.SpeedNode || enemyType == EnemyEnum.TankNode || enemyType == EnemyEnum.PulsatingNode || enemyType == EnemyEnum.BoomBox)
        {
            if (isMoving == true)
            {
                if (enemyType == EnemyEnum.BoomBox && currentHealth > 0f)
                {
                    LookAtTarget(player);
                    agent.speed = moveSpeed;
                    agent.destination = player.transform.position;
                    Shoot();
                }
                else if (distanceToPlayer > attackRange && currentHealth > 0)
                {
                    LookAtTarget(player);
                    agent.speed = moveSpeed;
                    agent.destination = player.transform.position;

                }
                else if (distanceToPlayer < attackRange)
                {
                    LookAtTarget(player);
                    // With a negative strafeSpeed, the agent keeps its previous speed and
                    // destination while the node still shoots.
                    if (strafeSpeed >= 0 && currentHealth > 0)
                    {      
                        agent.speed = strafeSpeed;
                        agent.destination = player.transform.position;
                    }
                    Shoot();
                }
            }
        }

        // A Leech never moves. It shoots whenever the player is within range, even before
        // MoveToPlayer.
        if (enemyType == EnemyEnum.Leech)
        {
            if (distanceToPlayer > attackRange)
            {

            }
            else if (distanceToPlayer < attackRange)
            {
                Shoot();
            }
        }

    }


    /// <summary>
    /// Handlers are unhooked first so that no event reaches this object after Destroy. Stats, drop,
    /// skill stacks and spawns follow, and the object is destroyed last.
    /// </summary>
    public void Death()
    {

        GameEvents.current.OnKillAllEnemies -= DemoDeath;
        GameEvents.current.OnNukePickup -= OnNukePickup;
        GameEvents.current.OnReloadScene -= OnReset;

        stats.AddKillToFile();

        if(enemyType == BaseMobScript.EnemyEnum.SpeedNode)
            stats.AddSpeedNodeToFile();

        if(enemyType == EnemyEnum.ShellNode)
            stats.AddShellNodeToFile();
        
        if(enemyType == BaseMobScript.EnemyEnum.TankNode)
            stats.AddTankNodeToFile();

        if(enemyType == BaseMobScript.EnemyEnum.Leech)
            stats.AddLeechNodeToFile();

        if(enemyType == BaseMobScript.EnemyEnum.PulsatingNode)
            stats.AddPulsatingNodeToFile();

        if(enemyType == BaseMobScript.EnemyEnum.BoomBox)
            stats.AddBoomBoxToFile();

        if(enemyType == BaseMobScript.EnemyEnum.MineDropper)
            stats.AddMineDropperToFile();

        if(enemyType == BaseMobScript.EnemyEnum.Blocker)
            stats.AddBlockerToFile();

        if(enemyType == BaseMobScript.EnemyEnum.KeyRunner)
            stats.AddKeyRunnerToFile();


        // The single & evaluates both sides; split children never raise the survival death event.
        if(GameManager.instance.survival & !isASplitNode)
        {
            GameEvents.current.SurvivalEnemyDeath();
        }

        dropObject = dropScript.Roll();

        // Each kill adds an RF stack and resets its countdown to the base value.
        player.GetComponent<Skills>().AddRFStack();
        player.GetComponent<Skills>().attackRFCountDown = player.GetComponent<Skills>().baseAttackRFCountDown;


        player.GetComponent<Skills>().RemoveAggro();

        if (dropObject != null)
        {
            Instantiate(dropObject, gameObject.transform.position, gameObject.transform.rotation);
        }

        if(enemyType == EnemyEnum.SplittingNode)
        {
            stats.AddSplitingNodeToFile();

            // Each child is marked as a split node and set moving at once, so it chases without
            // passing through an aggro trigger.
            GameObject child1 = Instantiate(spawnedObject, splitSpawnOne.transform.position, splitSpawnOne.transform.rotation);
            GameObject child2 = Instantiate(spawnedObject, splitSpawnTwo.transform.position, splitSpawnTwo.transform.rotation);
            child1.GetComponent<BaseMobScript>().isASplitNode = true;
            child2.GetComponent<BaseMobScript>().isASplitNode = true;

            child1.GetComponent<BaseMobScript>().MoveToPlayer();
            child2.GetComponent<BaseMobScript>().MoveToPlayer();

            if(splittingTierTwo)
            {
                GameObject grandChild1 = Instantiate(spawnedObject, splitSpawnThree.transform.position, splitSpawnThree.transform.rotation);
                GameObject grandChild2 = Instantiate(spawnedObject, splitSpawnFour.transform.position, splitSpawnFour.transform.rotation);
                grandChild1.GetComponent<BaseMobScript>().isASplitNode = true;
                grandChild2.GetComponent<BaseMobScript>().isASplitNode = true;

                grandChild1.GetComponent<BaseMobScript>().MoveToPlayer();
                grandChild2.GetComponent<BaseMobScript>().MoveToPlayer();
            }
        }

        if(enemyType == EnemyEnum.Leech && leechTierThree)
        {
            // The bullets spread evenly from coneOffset to 180 minus coneOffset. Example: with
            // coneOffset 30 and 5 bullets, the step is (180-60)/4 = 30, giving angles 30, 60, 90,
            // 120 and 150.
            float currentRotation = coneOffset;
            Quaternion bulletRotation = Quaternion.Euler(0f, coneOffset, 0f);

            for(int i=0; i<numberOfDeathBullets; i++)
            {
                Instantiate(deathBullet, bulletSpawnPointOne.transform.position, bulletRotation);
                currentRotation += ((180f - (coneOffset*2))/(numberOfDeathBullets-1));
                bulletRotation = Quaternion.Euler(0f, currentRotation, 0f);
            }
        }

        Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation);

        AkSoundEngine.PostEvent("Play_DeathSound", gameObject);
        
        Destroy(gameObject);
    }

    /// <summary>
    /// This runs on the kill-all event. It only disables the node, so it records no stats, rolls no
    /// drop and spawns no splits.
    /// </summary>
    public void DemoDeath()
    {
        Debug.Log("Die");

        if(gameObject.activeSelf)
        {
            Debug.Log("Died");
            GameObject newDeathExplosion = Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation);
            newDeathExplosion.transform.parent = null;
            gameObject.SetActive(false);
        }
    }


    public void Shoot()
    {
        if (enemyType == EnemyEnum.SpeedNode || enemyType == EnemyEnum.TankNode || enemyType == EnemyEnum.PulsatingNode || enemyType == EnemyEnum.Leech || enemyType == EnemyEnum.BoomBox)
        {
            if (fireRate <= 0)
            {
                if (enemyType == EnemyEnum.BoomBox)
                {
                    // BoomBoxPush resets fireRate only when the player is in the push area, so the
                    // check repeats every frame until then.
                    BoomBoxPush();
                }
                else
                {
                    // Each bullet is spawned as a child of this node, at the spawn point's pose.
                    Instantiate(bullet.transform, bulletSpawnPointOne.transform.position, bulletSpawnPointOne.transform.rotation, this.gameObject.transform);

                    if(enemyType == BaseMobScript.EnemyEnum.TankNode)
                    {
                        AkSoundEngine.PostEvent("Play_TankBullet", gameObject);
                    }
                    else
                    {
                        AkSoundEngine.PostEvent("Play_EnemyBullet", gameObject);
                    }
                    


                    if (enemyType == EnemyEnum.SpeedNode)
                    {
                        if (speedTierThree == true)
                        {
                            Instantiate(bullet.transform, bulletSpawnPointTwo.transform.position, bulletSpawnPointTwo.transform.rotation, this.gameObject.transform);
                        }
                    }
                

                    fireRate = attackSpeed;
                }
            }
        }
    }

    public void BoomBoxPush()
    {
        if(playerInPushArea)
        {
            AkSoundEngine.PostEvent("Play_BoomBox", gameObject);

            Vector3 distanceBetweenTarget = transform.position - player.transform.position;

            distanceBetweenTarget = -distanceBetweenTarget.normalized; //direction from node towards player, pushes player away from node
            player.GetComponent<Rigidbody>().AddForce(distanceBetweenTarget * pushForce);
            // bulletDamage also serves as the push damage for the BoomBox.
            player.GetComponent<Player>().ApplyDamage(bulletDamage);

            fireRate = attackSpeed;
        }
    }
    public float GetCurrentHealth()
    {
        return currentHealth;
    }

    public bool GetIsMoving()
    {
        if (isMoving == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void ApplyDamage(float damage)
    {
		// An indestructible node shows no damage number and loses no health.
		if(indestructable == false)
		{
			Collider objCollider = GetComponent<Collider>();
			// The number appears a third of the collider's height above the pivot, 0.3 ahead on z,
			// and is tilted 90 degrees on x.
			Vector3 currentTextPos = new Vector3(transform.position.x, transform.position.y + (objCollider.bounds.size.y / 3), transform.position.z + 0.3f);
			GameObject currentText = Instantiate(DamageTextGO, currentTextPos, Quaternion.Euler(90, 0, 0));
			currentText.GetComponent<TextMeshPro>().text = Mathf.RoundToInt(damage).ToString();
			
			currentHealth -= damage;
		}
    }

    /// <summary>
    /// This is a coroutine. Health drops by the armour-reduced amount, but the text shows the raw
    /// damage, and it is written one frame after the text spawns.
    /// </summary>
    public IEnumerator Apply_Dam(float damage)
    {
        Vector3 spawnpoint = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z + 0.3f);

        float damageToRemove = ArmourReduction(damage);

        GameObject damageText = Instantiate(DamageTextGO, spawnpoint, Quaternion.Euler(90, 0, 0));
        
        yield return new WaitForEndOfFrame();

		damageText.GetComponent<TextMeshPro>().SetText(damage.ToString("f0"));

        currentHealth -= damageToRemove;

        StopCoroutine(Apply_Dam(damage));


        yield return null;
    }


    public float ArmourReduction(float damage)
    {
        // Example: armour 25 gives 25/100 = 0.25, so 40 damage becomes 30. Armour 0 lets the full
        // damage through.
        float ar = armour / (armour + 75);

        float damageRemoved = damage * ar;

        damage -= damageRemoved;

        return damage;
    }

    public void MoveToPlayer()
    {
        isMoving = true;
    }


    public void LookAtTarget(GameObject targetGO)
    {
        Vector3 lookDirection = targetGO.transform.position - transform.position;
        // Zeroing y restricts the turn to yaw.
        lookDirection.y = 0;

        Quaternion rotation = Quaternion.LookRotation(lookDirection);
        // Each frame moves the node a fraction turningSpeed × deltaTime of the way toward facing
        // the target, so a higher turningSpeed turns it faster.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, turningSpeed * Time.deltaTime);
    }

    /// <summary>
    /// This destroys the node without calling Death, so it records no stats, drops and spawns
    /// nothing, and leaves the kill-all handler subscribed.
    /// </summary>
    private void OnNukePickup()
    {
        GameEvents.current.OnNukePickup -= OnNukePickup;
        GameEvents.current.OnReloadScene -= OnReset;
        Destroy(gameObject);
    }


}
