/*
 * Drives the player ship: it reads move, aim, shoot, interact and power-up input, moves and turns
 * the Rigidbody, fires bullets, runs incoming damage through shield and armour, and keeps the
 * health, shield and skill-cooldown HUD in step with a Skills component on the same object. Awake
 * builds the input actions and loads saved stats through JsonStatsManager, Start copies base stats
 * into the live stat fields and subscribes to GameEvents, and OnEnable and OnDisable switch the
 * actions on and off. Update runs the HUD, the survival interactions and power-up activation,
 * while FixedUpdate moves, aims and shoots. Pickups arrive through trigger callbacks as held flags
 * that a later Powerups press turns into timed coroutines, and health reaching zero starts a death
 * coroutine that reloads the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Expects a Rigidbody, a Skills component and a MeshRenderer on the same object, a
/// TakeDamageVisual in its children, and a camera tagged PlayerCamera in the scene.
/// </summary>
public class Player : MonoBehaviour
{
    [Header("Base Stats")]
    public Transform spawningLoc;
    /// <summary>
    /// Raised by 25 in Start when GR is set; Update clamps currentHealth to it and divides by it
    /// for the health percentage.
    /// </summary>
    public float maxHealth;
    /// <summary>
    /// The base values are copied into the live fields damage, armour, attackRate, movementSpeed,
    /// criticalChance and criticalDamage in Start; the power-up coroutines scale these base fields
    /// rather than the live ones.
    /// </summary>
    public float baseDamage;
    public float baseArmour;
    public float baseAttackRate;
    public float baseMovementSpeed;
    /// <summary>
    /// Compared against a roll from 1 to 100 in Shoot, so it reads as a percentage: 25 makes rolls
    /// from 1 to 25 critical, about a quarter of shots.
    /// </summary>
    public float baseCriticalChance;
    /// <summary>
    /// Multiplier applied to the live damage field on a critical, so 2 doubles it.
    /// </summary>
    public float baseCriticalDamage;
    /// <summary>
    /// Takes hits before health in ApplyDamage, with no armour applied; Start resets it to 0 each
    /// time the player starts.
    /// </summary>
    public float shield;
    [HideInInspector]
    public List<BaseMobScript> PSEnemies = new List<BaseMobScript>();

    [Header("Other Stats")]
    public float deathExplosionWaitTime;
    /// <summary>
    /// Damage SpawnNuke deals to each visible Tier2 and Tier3 mob outside survival mode.
    /// </summary>
    public float nukeDamage;
    /// <summary>
    /// Health as a percentage of max, recomputed every frame and sent to the sound engine's
    /// playerHealth parameter.
    /// </summary>
    public float rptcHealth = 100;
    /// <summary>
    /// Cooldowns for the three low-health voice lines in ApplyDamage (below 50%, 25% and 10% of
    /// max); Update counts each down by frame time, and a line plays only once its timer has
    /// reached zero, which then resets it to 30 seconds.
    /// </summary>
    public float LowHealthVoiceTimer1;
    public float LowHealthVoiceTimer2;
    public float LowHealthVoiceTimer3;

    /// <summary>
    /// Seconds until Shoot may fire again; counted down in Update and reset to attackRate after
    /// each shot, so starting at 0.2 holds the first shot back for a fifth of a second after load.
    /// </summary>
    private float attackRateTimer = 0.2f;

    [Header("GameObjects")]
    public GameObject bulletSpawnPoint;
    public GameObject bullet;
    public GameObject forceShield;
    public GameObject deathExplosion;

    [Header("Survival Variables")]
    public bool survivalMode;
    public bool inSurvDoorwayTrigger;
    public bool inSurvBuffPad;
    public bool inMysteryBox;
    public GameObject targetSurvDoorway;
    public BuffPad targetBuffPad;
    public bool inInteractable;
    public GameObject TargetInteracable;

    [Header("UI Objects")]
    public TextMeshProUGUI playerHealth;
    public TextMeshProUGUI playerMaxHealth;
    public TextMeshProUGUI playerShield;
    /// <summary>
    /// Countdown and stack labels for the skill icons, filled by Update from the matching Skills
    /// timers.
    /// </summary>
    public TextMeshProUGUI GRtext;
    public TextMeshProUGUI AAtext;
    public TextMeshProUGUI OText;
    public TextMeshProUGUI RFText;
    public TextMeshProUGUI AUText;
    public TextMeshProUGUI HDText;
    public TextMeshProUGUI FoBText;
    public TextMeshProUGUI WDText;
    public TextMeshProUGUI PLText;
    public TextMeshProUGUI HMText;
    public TextMeshProUGUI CFText;

    #region Skill Tree Objects

    /// <summary>
    /// Skill icon containers; Update activates or deactivates each one every frame from the
    /// matching Skills flag.
    /// </summary>
    public GameObject goGR;
    public GameObject goAA;
    public GameObject goAU;
    public GameObject goHD;
    public GameObject goFob;
    public GameObject goA;
    public GameObject goO;
    public GameObject goRF;
    public GameObject goCG;
    public GameObject goCP;
    public GameObject goCF;
    public GameObject goCR;
    public GameObject goLB;
    public GameObject goRR;
    public GameObject goWD;
    public GameObject goPL;
    public GameObject goHM;
    /// <summary>
    /// Icon images that Update tints grey (0.4) while a skill is cooling down or holds stacks and
    /// white once ready; imgBreaktheMachine, imgTrippleBarrage and imgPUtV are only enabled or
    /// disabled.
    /// </summary>
    public Image imgGR;
    public Image imgAA;
    public Image imgAU;
    public Image imgHD;
    public Image imgFob;
    public Image imgA;
    public Image imgO;
    public Image imgRF;
    public Image imgCG;
    public Image imgCP;
    public Image imgCF;
    public Image imgAfterburner;
    public Image imgBreaktheMachine;
    public Image imgCR;
    public Image imgLB;
    public Image imgRR;
    public Image imgTrippleBarrage;
    public Image imgPUtV;
    public Image imgWD;
    public Image imgPL;
    public Image imgHM;

    /// <summary>
    /// Fill images whose fillAmount is the remaining cooldown over the full cooldown, so a 30 s
    /// cooldown with 15 s left shows half full.
    /// </summary>
    public Image bimgGR;
    public Image bimgAA;
    public Image bimgAU;
    public Image bimgHD;
    public Image bimgFob;
    public Image bimgA;
    public Image bimgO;
    public Image bimgRF;
    public Image bimgCG;
    public Image bimgCP;
    public Image bimgCF;
    public Image bimgCR;
    public Image bimgLB;
    public Image bimgRR;
    public Image bimgWD;
    public Image bimgPL;
    public Image bimgHM;
    #endregion

    /// <summary>
    /// Skill flags, cooldowns and stat updates live in this sibling Skills component; most of
    /// Update and parts of Shoot, ApplyDamage and the trigger callbacks read or drive it.
    /// </summary>
    private Skills skillTree;
    private TakeDamageVisual screenFlashScript;
    private JsonStatsManager json;

    /// <summary>
    /// Created in Awake and enabled in OnEnable; Awake runs first on the same object, so the
    /// instance already exists when OnEnable uses it.
    /// </summary>
    private PlayerInputActions inputAction;

    /// <summary>
    /// Fetched in Start; Movement pushes it with AddForce every physics step.
    /// </summary>
    [HideInInspector]
    public Rigidbody MyRb;

    #region Stats
    /// <summary>
    /// Live stats read by the movement, shooting and damage code; Start seeds them from the base
    /// fields.
    /// </summary>
    [HideInInspector]
    public float currentHealth, damage, armour, movementSpeed, criticalChance, criticalDamage, attackRate;


    /// <summary>
    /// While set, Movement neither moves, turns nor shoots; set by the LockControls event and at
    /// death.
    /// </summary>
    public bool lockControls;
    /// <summary>
    /// True from the Shoot action's start until it is performed; while true, each physics step
    /// tries to fire.
    /// </summary>
    private bool shootBool;
    /// <summary>
    /// Latest vector from the Move action; x drives world X and y drives world Z.
    /// </summary>
    private Vector2 movementInput;
    /// <summary>
    /// lookPosition is a stick direction used when a gamepad is present; lookPosition1 is a screen
    /// position used to aim with the mouse.
    /// </summary>
    private Vector2 lookPosition;
    private Vector2 lookPosition1;
    [HideInInspector]
    public List<bool> keys;
    #endregion
    private Camera PlayerCam;

    /// <summary>
    /// Guards the death coroutine so repeated hits at zero health start it once.
    /// </summary>
    bool respawnPlayerBool;

    [HideInInspector]
    public bool isBeingPushed;
    [HideInInspector]
    public GameObject pushingFan;

    [HideInInspector]
    public bool isCurrentlySlowed;

    #region PowerUp Variables
    /// <summary>
    /// Set when any power-up is picked up and cleared when that power-up ends or is used.
    /// </summary>
    [HideInInspector]
    public bool hasPowerup;
    /// <summary>
    /// Shared duration holder: each power-up coroutine writes its own length here before waiting on
    /// it.
    /// </summary>
    float timer;

    bool hasLightningSpeed;
    bool hasTimeSpiral;
    bool hasBoost;
    bool hasDamageMod;
    bool hasInvincibility;
    /// <summary>
    /// isInvincible is set through the SetPlayerInvincible event and usedInvincibility while the
    /// Invincibility power-up runs; ApplyDamage ignores hits while either is true.
    /// </summary>
    [HideInInspector]
    public bool isInvincible;
    bool usedInvincibility;
    bool hasRapidFire;
    bool hasForceShield;
    bool hasNuke;
    #endregion

    #region UP Tree Variables
    [HideInInspector]
    public List<bool> healthTree;
    [HideInInspector]
    public List<bool> armourTree;
    [HideInInspector]
    public List<bool> movementTree;
    [HideInInspector]
    public List<bool> rateOfFireTree;
    [HideInInspector]
    public List<bool> damageTree;
    [HideInInspector]
    public List<bool> cCritTree;
    [HideInInspector]
    public List<bool> dCritTree;
    #endregion
    /// <summary>
    /// Filled at death with every Light in the player's hierarchy so they can all be switched off.
    /// </summary>
    Light[] lights;

    // On awake binds the input actions and loads the saved stats
    private void Awake()
    {
        // Starts the health ping sound on this object before input or stats are set up.
        AkSoundEngine.PostEvent("Play_HealthPing", this.gameObject);

        inputAction = new PlayerInputActions();

        // The performed callbacks only store the latest value; Movement reads these fields later,
        // in FixedUpdate.
        inputAction.PlayerControls.Move.performed += ctx => movementInput = ctx.ReadValue<Vector2>();
        inputAction.PlayerControls.FireDirection1.performed += ctx => lookPosition = ctx.ReadValue<Vector2>();
        inputAction.PlayerControls.FireDirection2.performed += ctx => lookPosition1 = ctx.ReadValue<Vector2>();
        // Shoot.started raises the fire flag and Shoot.performed clears it; Movement fires every
        // physics step while the flag is up.
        inputAction.PlayerControls.Shoot.started += ctx => ShootTrue();
        inputAction.PlayerControls.Shoot.performed += ctx => ShootFalse();

        // if it is the ending level we don't want this function to ever read the JSON file as that will 
        // override the player choice making the player take an endless time to pass the ending level.
        if (SceneManager.GetActiveScene().buildIndex == 10)
        {
            // Returning here also leaves json unset until Start looks it up again.
            return;
        }

        // A JsonStatsManager must exist in the scene, since the calls below use it directly.
        json = FindObjectOfType<JsonStatsManager>();

        // Outside build index 1, the first Player to wake loads the file and marks it loaded.
        if (SceneManager.GetActiveScene().buildIndex != 1 && !json.loadedFile)
        {
            json.loadedFile = true;
            json.LoadFile();
        }

        // In scene 1 a finished level is written to disk and then read back, so the in-memory
        // stats match the saved file.
        if (json.lvlDone)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                json.SaveToFile();
                json.LoadFile();
            }
        }

        // Index 10 has already returned above, so this loads whenever no level was just finished.
        if (SceneManager.GetActiveScene().buildIndex != 10 && !json.lvlDone)
        {
            json.loadedFile = true;
            json.LoadFile();
        }

        // Cleared after use, so the save-then-load in scene 1 happens once per finished level.
        json.lvlDone = false;
    }

    void Start()
    {
        // Lookups run in Start, after every Awake in the scene, so objects set up in other Awakes
        // can be found.
        MyRb = GetComponent<Rigidbody>();

        json = FindObjectOfType<JsonStatsManager>();

        screenFlashScript = gameObject.GetComponentInChildren<TakeDamageVisual>();

        skillTree = GetComponent<Skills>();

        PlayerCam = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<Camera>();

        // Live stats start equal to their base values, and the shield is emptied each time the
        // player starts.
        currentHealth = maxHealth;
        damage = baseDamage;
        armour = baseArmour;
        attackRate = baseAttackRate;
        movementSpeed = baseMovementSpeed;
        criticalChance = baseCriticalChance;
        criticalDamage = baseCriticalDamage;
        shield = 0;

        // GR adds 25 to max health and refills health to the new cap, e.g. 100 becomes 125 with
        // currentHealth 125.
        if (skillTree.GR)
        {
            maxHealth += 25;
            currentHealth = maxHealth;
        }

        // In survival the live values are written back into the base fields, health is refilled,
        // baseHullMendingCooldown and basePhaserLaserCooldown are set to 30 and 15, and every
        // level-up refills health 3 seconds later through OnResetMaxHP.
        if (GameManager.instance.survival)
        {
            baseDamage = damage;
            baseAttackRate = attackRate;
            baseCriticalChance = criticalChance;
            baseCriticalDamage = criticalDamage;
            baseMovementSpeed = movementSpeed;
            currentHealth = maxHealth;
            skillTree.baseHullMendingCooldown = 30;
            skillTree.basePhaserLaserCooldown = 15;

            GameEvents.current.OnLevelUp += OnResetMaxHP;
        }

        // Lock, unlock and invincibility are driven by GameEvents raised from elsewhere.
        GameEvents.current.OnLockPlayerControls += LockControls;
        GameEvents.current.OnUnlockPlayerControls += UnlockControls;
        GameEvents.current.OnSetPlayerInvincibleEvent += SetInvincibility;
    }

    private void FixedUpdate()
    {
        // Movement applies forces, so it runs at the physics rate; shooting also happens there, so
        // the fire check runs per physics step while its timer counts down in Update.
        Movement();
    }

    void Update()
    {
        // Uses health before this frame's clamps, e.g. 75 of 150 sends 50.
        rptcHealth = (currentHealth / maxHealth) * 100;
        AkSoundEngine.SetRTPCValue("playerHealth", rptcHealth);

        // Health is held at 0 from below and at maxHealth from above before the HUD shows it.
        if (currentHealth <= 0)
        {
            currentHealth = 0;
        }
        // Power-up activation is polled here every frame.
        CheckPowerUps();

        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }

        playerHealth.text = currentHealth.ToString("f0");
        playerMaxHealth.text = "/" + maxHealth.ToString("f0");
        playerShield.text = shield.ToString("f0");

        // All voice timers and the fire timer count down by scaled frame time, so the 0.75 time
        // scale of TimeSpiral slows them too.
        LowHealthVoiceTimer1 -= Time.deltaTime;
        LowHealthVoiceTimer2 -= Time.deltaTime;
        LowHealthVoiceTimer3 -= Time.deltaTime;

        attackRateTimer -= Time.deltaTime;

        Plane plane = new Plane(Vector3.up, transform.position);

        // BtM only toggles its icon in survival and only when the image is assigned.
        if (skillTree.BtM)
        {
            if (GameManager.instance.survival && imgBreaktheMachine != null)
            {
                imgBreaktheMachine.enabled = true;
            }
        }
        else
        {
            if (GameManager.instance.survival && imgBreaktheMachine != null)
            {
                imgBreaktheMachine.enabled = false;
            }
        }

        // TB and PUtV toggle their icons with no null check, so those images must be assigned.
        if (skillTree.TB)
        {
            imgTrippleBarrage.enabled = true;
        }
        else
        {
            imgTrippleBarrage.enabled = false;
        }

        if (skillTree.PUtV)
        {
            imgPUtV.enabled = true;
        }
        else
        {
            imgPUtV.enabled = false;
        }

        if (skillTree.LB)
        {
            if (goLB != null)
            {
                goLB.SetActive(true);
            }
        }
        else if (!skillTree.LB)
        {
            if (goLB != null)
            {
                goLB.SetActive(false);
            }
        }

        if (skillTree.CR)
        {
            if (goCR != null)
            {
                goCR.SetActive(true);
            }
        }
        else if (!skillTree.CR)
        {
            if (goCR != null)
            {
                goCR.SetActive(false);
            }
        }

        // Cooldown display shared with AA, HM, WD and PL: at 1 s or more the label shows whole
        // seconds and the icon greys; from 0 to below 1 it shows one decimal and keeps its tint;
        // below 0 the label clears and the icon turns white. E.g. 2.4 shows 2, 0.6 shows 0.6 and
        // -0.1 shows nothing.
        if (skillTree.GR)
        {
            if (goGR != null)
            {
                goGR.SetActive(true);
            }

            // Remaining over full cooldown: a base of 10 with 4 left gives 0.4.
            bimgGR.fillAmount = skillTree.attackGRCountDown / skillTree.baseAttackGRCountDown;

            if (skillTree.attackGRCountDown >= 1)
            {
                GRtext.text = skillTree.attackGRCountDown.ToString("f0");
                imgGR.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else if (skillTree.attackGRCountDown <= 1 && skillTree.attackGRCountDown >= 0)
            {
                GRtext.text = skillTree.attackGRCountDown.ToString("f1");
            }
            else
            {
                GRtext.text = "";
                imgGR.color = new Color(1, 1, 1, 0.8f);
            }

        }
        else if (!skillTree.GR)
        {
            if (goGR != null)
            {
                goGR.SetActive(false);
            }
        }

        if (skillTree.AA)
        {
            if (goAA != null)
            {
                goAA.SetActive(true);
            }

            bimgAA.fillAmount = skillTree.attackAACountDown / skillTree.baseAttackAACountDown;

            if (skillTree.attackAACountDown >= 1)
            {
                AAtext.text = skillTree.attackAACountDown.ToString("f0");
                imgAA.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else if (skillTree.attackAACountDown <= 1 && skillTree.attackAACountDown >= 0)
            {
                AAtext.text = skillTree.attackAACountDown.ToString("f1");
            }
            else
            {
                AAtext.text = "";
                imgAA.color = new Color(1, 1, 1, 0.8f);
            }
        }
        else if (!skillTree.AA)
        {
            if (goAA != null)
            {
                goAA.SetActive(false);
            }
        }

        // AU uses a fixed divisor of 5 for its fill and greys while any stacks are held; its label
        // changes only when the countdown has run out and stacks remain, so otherwise it keeps its
        // last text.
        if (skillTree.AU)
        {
            goAU.SetActive(true);

            bimgAU.fillAmount = skillTree.attackAUCountDown / 5.0f;

            if (skillTree.AUstacks > 0)
            {
                imgAU.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else
            {
                imgAU.color = new Color(1, 1, 1, 0.8f);
            }

            if (skillTree.attackAUCountDown <= 0 && skillTree.AUstacks > 0)
            {
                AUText.text = "" + skillTree.AUstacks;
            }
        }

        if (skillTree.O)
        {
            if (goO != null)
            {
                goO.SetActive(true);
            }

            // O and RF use fixed divisors of 7 and 2, so an O countdown of 3.5 fills the icon
            // halfway.
            bimgO.fillAmount = (skillTree.attackOCountDown / 7.0f);
            if (skillTree.OStacks > 0)
            {
                imgO.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else
            {
                imgO.color = new Color(1, 1, 1, 0.8f);
            }
        }
        else if (!skillTree.O)
        {
            goO.SetActive(false);
        }

        if (skillTree.RF)
        {
            goRF.SetActive(true);

            bimgRF.fillAmount = (skillTree.attackRFCountDown / 2.0f);
        }
        else if (!skillTree.RF)
        {
            if (goRF != null)
            {
                goRF.SetActive(false);
            }
        }

        if (skillTree.CP)
        {
            if (goCP != null)
            {
                goCP.SetActive(true);
            }
        }
        else if (!skillTree.CP)
        {
            // Check needed for an error message 
            if (goCP != null)
            {
                goCP.SetActive(false);
            }
        }

        if (skillTree.CF)
        {
            if (goCF != null)
            {
                goCF.SetActive(true);
            }

            if (skillTree.OStacks > 0)
            {
                imgO.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else
            {
                imgO.color = new Color(1, 1, 1, 0.8f);
            }
        }
        else if (!skillTree.CF)
        {
            if (goCF != null)
            {
                goCF.SetActive(false);
            }
        }

        // The six Skills stat updates are called every frame, after the HUD pass above.
        skillTree.DamageUpdate();
        skillTree.ArmorUpdate();
        skillTree.ROFUpdate();
        skillTree.MoveUpdate();
        skillTree.CriticalChanceUpdate();
        skillTree.CriticalDamageUpdate();

        // A, HM and WD toggle their containers with no null check, so those objects must be
        // assigned.
        if (skillTree.A)
        {
            goA.SetActive(true);
        }
        else if (!skillTree.A)
        {
            goA.SetActive(false);
        }

        if (skillTree.HM)
        {
            goHM.SetActive(true);

            // Same remaining-over-full fill as GR, using the Hull Mending timers from Skills.
            bimgHM.fillAmount = skillTree.hullMendingCooldown / skillTree.baseHullMendingCooldown;

            if (skillTree.hullMendingCooldown >= 1)
            {
                HMText.text = skillTree.hullMendingCooldown.ToString("f0");
                imgHM.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else if (skillTree.hullMendingCooldown <= 1 && skillTree.hullMendingCooldown >= 0)
            {
                HMText.text = skillTree.hullMendingCooldown.ToString("f1");
            }
            else
            {
                HMText.text = "";
                imgHM.color = new Color(1, 1, 1, 0.8f);
            }
        }
        else
        {
            goHM.SetActive(false);
        }

        if (skillTree.WD)
        {
            goWD.SetActive(true);

            // Same remaining-over-full fill, from the wave dash timers.
            bimgWD.fillAmount = skillTree.waveDashCooldown / skillTree.baseWaveDashCooldown;

            if (skillTree.waveDashCooldown >= 1)
            {
                WDText.text = skillTree.waveDashCooldown.ToString("f0");
                imgWD.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else if (skillTree.waveDashCooldown <= 1 && skillTree.waveDashCooldown >= 0)
            {
                WDText.text = skillTree.waveDashCooldown.ToString("f1");
            }
            else
            {
                WDText.text = "";
                imgWD.color = new Color(1, 1, 1, 0.8f);
            }
        }
        else
        {
            goWD.SetActive(false);
        }

        // Survival Handlers

        if (inSurvDoorwayTrigger)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                if (targetSurvDoorway != null)
                {
                    targetSurvDoorway.GetComponent<SurvivalDoor>().TryOpenSurvDoor(this);
                }
            }
        }

        if (inSurvBuffPad)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                if (targetBuffPad != null)
                {
                    targetBuffPad.TryEnableBuff(targetBuffPad, this);
                }
            }
        }

        if (inMysteryBox)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                GameEvents.current.BuyMysteryBox();
            }
        }

        if (inInteractable)
        {
            if (inputAction.PlayerControls.SurvivalDoor.triggered)
            {
                // TargetInteracable must carry a component implementing I_Interactable.
                TargetInteracable.GetComponent<I_Interactable>().StartInteract();
            }
        }

        if (skillTree.PL)
        {
            goPL.SetActive(true);

            // Same remaining-over-full fill, from the phaser laser timers.
            bimgPL.fillAmount = skillTree.phaserLaserCooldown / skillTree.basePhaserLaserCooldown;

            if (skillTree.phaserLaserCooldown >= 1)
            {
                PLText.text = skillTree.phaserLaserCooldown.ToString("f0");
                imgPL.color = new Color(0.4f, 0.4f, 0.4f, 0.8f);
            }
            else if (skillTree.phaserLaserCooldown <= 1 && skillTree.phaserLaserCooldown >= 0)
            {
                PLText.text = skillTree.phaserLaserCooldown.ToString("f1");
            }
            else
            {
                PLText.text = "";
                imgPL.color = new Color(1, 1, 1, 0.8f);
            }
        }
        else
        {
            goPL.SetActive(false);
        }

        // Unity's == null is true for destroyed objects, so this drops entries whose mob has been
        // destroyed.
        for (int i = 0; i < PSEnemies.Count; i++)
        {
            if (PSEnemies[i] == null)
            {
                PSEnemies.Remove(PSEnemies[i]);
            }
        }
    }

    void Movement()
    {
        // Get's the current control scheme
        var gamepad = Gamepad.current;

        if (!lockControls)
        {
            // Takes in the input from player controls with the move action
            float moveX = movementInput.x;
            float moveZ = movementInput.y;
            // Y is zero, so input only pushes along the ground; force scales with movementSpeed,
            // so full right input at speed 20 adds a force of 20 along X each physics step.
            Vector3 move = new Vector3(moveX, 0f, moveZ);
            // Applies force to the player rigidbody in the direction of the movement whilst being multiplied  
            // by the movement speed stat
            MyRb.AddForce(move * movementSpeed);
            // Gyro styled movement to look in the direction the player is applying force
            // Checks if the player is using a joystick or the mouse to get the rotation
            if (gamepad != null)
            {
                // The gamepad branch is taken whenever Gamepad.current is set, and the ship then
                // faces along the aim stick vector.
                Vector2 input = lookPosition;
                Vector3 temp = new Vector3(input.x, 0, input.y);
                transform.LookAt(transform.position + temp);
            }
            else
            {
                // Mouse aim casts from the camera through the cursor onto the world plane y = 0
                // and turns the ship about Y toward the hit point.
                Ray cameraRay = PlayerCam.ScreenPointToRay(lookPosition1);
                Plane groundPlane = new Plane(Vector3.up, Vector3.zero);
                float rayDistance;

                // Raycast fails when the ray runs parallel to or away from the plane, and the
                // rotation is then left as it was.
                if (groundPlane.Raycast(cameraRay, out rayDistance))
                {
                    Vector3 target = cameraRay.GetPoint(rayDistance);

                    Vector3 directShipTarget = target - transform.position;
                    // Atan2(x, z) measures from +Z, so a target straight along +X gives 90 degrees
                    // and one along -Z gives 180.
                    float rot = Mathf.Atan2(directShipTarget.x, directShipTarget.z) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0, rot, 0);
                }
            }
            // Firing sits inside the lock check, so locked controls also stop shooting.
            if (shootBool)
            {
                Shoot();
            }
        }     
    }

    private void OnEnable()
    {
        inputAction.Enable();
    }

    private void OnDisable()
    {
        inputAction.Disable();
    }

    public void LockControls()
    {
        lockControls = true;
    }

    public void UnlockControls()
    {
        lockControls = false;
    }

    public void InstantDeath()
    {
        // Passes maxHealth through ApplyDamage, so shield, armour, the charge-gate cut and both
        // invincibility flags all still apply.
        ApplyDamage(maxHealth);
    }

    // When the player is death, this handles all the checks
    public IEnumerator RespawnPlayer()
    {
        // Locking first stops movement and firing during the explosion wait.
        lockControls = true;
        // Play their death explosion particle effects
        Instantiate(deathExplosion, transform.position, transform.rotation);
        // Stop the player model rendering and disable all their lights
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        lights = gameObject.GetComponentsInChildren<Light>();
        if (lights != null)
        {
            foreach (Light light in lights)
            {
                light.enabled = false;
            }
        }

        // The ReloadScene event is raised before the wait; the scene itself reloads only after
        // deathExplosionWaitTime seconds.
        GameEvents.current.ReloadScene();
        yield return new WaitForSeconds(deathExplosionWaitTime);
        // If the player dies they go back to the current scenes start.
        ReloadScene();
    }

    // This is for respawning the player where they died
    public void RespawnPlayer(Transform respawnLoc)
    {
        // Takes a transform and replaces the player with that objects transform
        gameObject.transform.position = respawnLoc.position;
    }

    // Load the current scene again
    public void ReloadScene()
    {
        // Reloads by build index, so the scene has to be in the build list.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // Shoot the players gun
    public void Shoot()
    {
        // Fires only once the fire timer has run out; the timer then resets to attackRate, so a
        // rate of 0.5 allows two shots per second.
        if (attackRateTimer <= 0)
        {
            // random range for the current chance of a critical shot occurring 
            float max = 100f;
            // A critical multiplies the damage stat itself, e.g. 10 damage with criticalDamage 1.5
            // becomes 15.
            if (UnityEngine.Random.Range(1f, max) <= criticalChance)
            {
                // adds a boost to the damage output of the player
                damage *= criticalDamage;
            }
            // start's the bullet sound
            AkSoundEngine.PostEvent("Play_bullet", gameObject);
            // Instantiate's the players current bullet prefab at the spawn position
            Instantiate(bullet.transform, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation);
            // With TB set, two extra bullets spawn at TriBFiringLocs 0 and 1, using SurvTriBullets
            // in survival (skipped if unassigned) and TriBullets otherwise.
            if (skillTree.TB)
            {
                if (GameManager.instance.survival)
                {
                    if (skillTree.SurvTriBullets != null)
                    {
                        Instantiate(skillTree.SurvTriBullets.transform, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation);
                        Instantiate(skillTree.SurvTriBullets.transform, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation);
                    }
                }
                else
                {
                    Instantiate(skillTree.TriBullets.transform, skillTree.TriBFiringLocs[0].transform.position, skillTree.TriBFiringLocs[0].transform.rotation);
                    Instantiate(skillTree.TriBullets.transform, skillTree.TriBFiringLocs[1].transform.position, skillTree.TriBFiringLocs[1].transform.rotation);
                }
            }
            attackRateTimer = attackRate;
        }
    }

  
    private void ShootTrue()
    {
        shootBool = true;
    }

    private void ShootFalse()
    {
        shootBool = false;
    }

    // Controls damage taken by the player
    public void ApplyDamage(float damage)
    {
        // Either invincibility flag blocks the whole hit, including HUD updates, skill charging
        // and death.
        if (!isInvincible && !usedInvincibility)
        {
            // Survival raises PlayerDamaged on every hit that gets past invincibility.
            if (GameManager.instance.survival)
            {
                Debug.Log("PlayerDam");
                GameEvents.current.PlayerDamaged();
            }
            // check's if the player has shields first before dealing damage
            if (shield > 0)
            {
                // The shield takes the hit without armour; inside the charge gate it is cut by
                // 20%, so 30 damage removes 24 shield.
                if (skillTree.insideCG)
                {
                    // if the player is in the charge gate skill the player will take 20% less damage
                    shield -= damage - (damage * 0.2f);
                }
                else
                {
                    shield -= damage;
                }

                // Skills is charged with the full incoming damage, before any reduction, on both
                // the shield and health paths.
                skillTree.ChargingFire(damage);
                skillTree.ChargingPower(damage);

                // stat checks
                if (shield <= 0)
                {
                    // Overflow carries to health with no armour: 30 damage against 20 shield
                    // leaves the shield at -10, so 10 comes off health and the shield is set to 0.
                    float remainingDamage = -shield;
                    shield = 0;
                    currentHealth -= remainingDamage;
                    playerHealth.text = "" + currentHealth;
                }
                playerShield.text = "" + shield;
            }
            else
            {
                // Health hits go through ArmourReduction first and then the 20% gate cut: with
                // armour 25, 40 damage becomes 30, or 24 inside the gate.
                if (skillTree.insideCG)
                {
                    // if the player is in the charge gate skill the player will take 20% less damage
                    currentHealth -= (ArmourReduction(damage) - (ArmourReduction(damage) * 0.2f));
                }
                else
                {
                    currentHealth -= ArmourReduction(damage);
                }
                skillTree.ChargingFire(damage);
                skillTree.ChargingPower(damage);

                // ReactorRetaliation is started by name on Skills, so it runs for hits on health
                // but not for shield-only hits.
                skillTree.StartCoroutine("ReactorRetaliation");

                playerHealth.text = "" + Mathf.RoundToInt(currentHealth);

                // Each threshold has its own timer, so one big hit can pass several: max 100
                // dropping to 20 plays both the 50% and 25% lines if both timers have run out.
                if (currentHealth <= 0.5f * maxHealth && LowHealthVoiceTimer1 <= 0)
                {
                    AkSoundEngine.PostEvent("Play_CriticalHealth", gameObject);
                    LowHealthVoiceTimer1 = 30.0f;
                }
                if (currentHealth <= 0.25f * maxHealth && LowHealthVoiceTimer2 <= 0)
                {
                    AkSoundEngine.PostEvent("Play_CriticalHealth", gameObject);
                    LowHealthVoiceTimer2 = 30.0f;
                }
                if (currentHealth <= 0.1f * maxHealth && LowHealthVoiceTimer3 <= 0)
                {
                    AkSoundEngine.PostEvent("Play_CriticalHealth", gameObject);
                    LowHealthVoiceTimer3 = 30.0f;
                }

                // With A set, every health hit calls RevertTimer on the ArmadaShip of Ship1 in
                // Skills.
                if (skillTree.A)
                {
                    skillTree.Ship1.GetComponent<ArmadaShip>().RevertTimer();
                }
            }
            // The screen flash plays for every hit that gets past invincibility, whether it lands
            // on the shield or on health.
            screenFlashScript.DamagedTrue();
            // respawnPlayerBool is never cleared here, so the death coroutine starts at most once
            // per Player instance.
            if (currentHealth <= 0 && !respawnPlayerBool)
            {
                respawnPlayerBool = true;
                StartCoroutine(RespawnPlayer());
            }
        }
    }

    public float ArmourReduction(float damage)
    {
        // Reduction is armour / (armour + 75): armour 75 halves damage, 25 removes a quarter, 0
        // removes nothing, and for positive armour it approaches but never reaches full reduction.
        float percentReduction = armour / (armour + 75.0f);
        float damageRemoved = damage * percentReduction;
        damage -= damageRemoved;

        return damage;
    }

    public void SetInvincibility(bool state)
    {
        isInvincible = state;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Each pickup tag sets its held flag and hasPowerup and destroys the pickup; the effect
        // waits for the Powerups action, and a second pickup of the same kind before use still
        // leaves a single charge.
        if (other.gameObject.tag == "LightningSpeed")
        {
            hasLightningSpeed = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "TimeSpiral")
        {
            hasTimeSpiral = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Key")
        {
            keys.Add(other.gameObject);
            AkSoundEngine.PostEvent("Play_Key", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Boost")
        {
            hasBoost = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "DamageMod")
        {
            hasDamageMod = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Invincibility")
        {
            hasInvincibility = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "RapidFire")
        {
            hasRapidFire = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "ForceShield")
        {
            hasForceShield = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Nuke")
        {
            hasNuke = true;
            hasPowerup = true;
            AkSoundEngine.PostEvent("Play_PickUp", gameObject);
            Destroy(other.gameObject);
        }
        // Any collider with a BaseMobScript on itself or a parent is tracked once in PSEnemies.
        if (other.GetComponentInParent<BaseMobScript>() != null)
        {
            if (!PSEnemies.Contains(other.GetComponentInParent<BaseMobScript>()))
            {
                PSEnemies.Add(other.GetComponentInParent<BaseMobScript>());
            }
        }
        // Entering a ChargeGate counts only while chargeGateCalled is set, but leaving any
        // ChargeGate always clears insideCG.
        if (other.gameObject.tag == "ChargeGate")
        {
            if (skillTree.chargeGateCalled)
            {
                skillTree.insideCG = true;
            }
        }
        // Trip-mine damage is handled by the TripMineDmg coroutine on Skills, started by name.
        if (other.gameObject.tag == "TripMineExplosion")
        {
            skillTree.StartCoroutine("TripMineDmg");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Removes the mob found on the leaving collider or its parents.
        if (PSEnemies.Contains(other.GetComponentInParent<BaseMobScript>()))
        {
            PSEnemies.Remove(other.GetComponentInParent<BaseMobScript>());
        }
        if (other.gameObject.tag == "ChargeGate")
        {
            skillTree.insideCG = false;
        }
    }

    public void OnResetMaxHP()
    {
        // Invoke calls ResetHP by name 3 seconds of scaled time later, so the refill trails the
        // level-up.
        Invoke("ResetHP", 3.0f);
    }

    void ResetHP()
    {
        // Refills to whatever maxHealth is when the call runs.
        currentHealth = maxHealth;
    }

    // This applies a powerup if the player pick's one up
    // The player has to activate the powerup by using the secondary fire button
    void CheckPowerUps()
    {
        // triggered stays true for the whole frame, so one press starts every held power-up at
        // once: holding Boost and Nuke and pressing once uses both.
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasLightningSpeed)
            {
                // Timed power-ups are coroutines started by name, so each string must match a
                // method below.
                StartCoroutine("LightningSpeed");
            }
        }
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasTimeSpiral)
            {
                StartCoroutine("TimeSpiral");
            }
        }
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasBoost)
            {
                StartCoroutine("Boost");
            }
        }
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasDamageMod)
            {
                StartCoroutine("DamageMod");
            }
        }
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasInvincibility)
            {
                StartCoroutine("Invincibility");
            }
        }
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasRapidFire)
            {
                StartCoroutine("RapidFire");
            }
        }
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasForceShield)
            {
                ShootForceShield();
            }
        }
        if (inputAction.PlayerControls.Powerups.triggered)
        {
            if (hasNuke)
            {
                SpawnNuke();
            }
        }
    }

    // A powerup that destroys visible tier 1 enemies and damages visible tier 2 and 3 enemies
    public void SpawnNuke()
    {
        // In survival the nuke only raises NukePickup; otherwise it acts directly on tagged mobs.
        if (GameManager.instance.survival)
        {
            hasNuke = false;
            hasPowerup = false;
            GameEvents.current.NukePickup();
        }
        else
        {
            hasNuke = false;
            hasPowerup = false;
            // Mobs are found by the Tier1, Tier2 and Tier3 tags; each needs a Renderer, and Tier2
            // and Tier3 mobs also need a BaseMobScript.
            GameObject[] tier1Mobs = GameObject.FindGameObjectsWithTag("Tier1");
            GameObject[] tier2Mobs = GameObject.FindGameObjectsWithTag("Tier2");
            GameObject[] tier3Mobs = GameObject.FindGameObjectsWithTag("Tier3");

            foreach (GameObject mob in tier1Mobs)
            {
                // isVisible is true when any camera renders the mob, so only on-screen mobs are
                // hit; Tier1 mobs are destroyed outright.
                if (mob.GetComponent<Renderer>().isVisible)
                {
                    Destroy(mob);
                }
            }
            foreach (GameObject mob in tier2Mobs)
            {
                if (mob.GetComponent<Renderer>().isVisible)
                {
                    mob.GetComponent<BaseMobScript>().ApplyDamage(nukeDamage);
                }
            }
            foreach (GameObject mob in tier3Mobs)
            {
                if (mob.GetComponent<Renderer>().isVisible)
                {
                    mob.GetComponent<BaseMobScript>().ApplyDamage(nukeDamage);
                }
            }
        }
    }

    // A powerup that fires a force shield from the bullet spawn point
    public void ShootForceShield()
    {
        // Clears the held flag and spawns the forceShield prefab at the bullet spawn point, facing
        // the way the gun faces.
        hasForceShield = false;
        hasPowerup = false;
        Instantiate(forceShield.transform, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation);
    }

    // A slow down the game powerup 
    IEnumerator TimeSpiral()
    {
        // Clearing the held flag first means another press cannot restart the effect while it
        // runs.
        hasTimeSpiral = false;
        // WaitForSeconds uses scaled time, so at 0.75 the 6 s wait lasts 8 real seconds; the end
        // sets timeScale back to exactly 1.
        Time.timeScale = 0.75f;
        timer = 6.0f;
        yield return new WaitForSeconds(timer);
        Time.timeScale = 1.0f;
        hasPowerup = false;
    }

    // A powerup that increases the player's movement speed
    IEnumerator LightningSpeed()
    {
        hasLightningSpeed = false;
        // Scales the base speed and divides it back afterwards: 10 becomes 12.5 for 6 s, then 10
        // again.
        baseMovementSpeed = baseMovementSpeed * 1.25f;
        timer = 6.0f;
        yield return new WaitForSeconds(timer);
        baseMovementSpeed = baseMovementSpeed / 1.25f;
        hasPowerup = false;
    }

    // A powerup that increases the player's movemetn speed for a short period of time
    IEnumerator Boost()
    {
        hasBoost = false;
        // Same pattern at 1.5x for 2 s; if it overlaps LightningSpeed the two divisions still
        // restore the start value, e.g. 10 to 18.75 and back to 10.
        baseMovementSpeed = baseMovementSpeed * 1.5f;
        timer = 2.0f;
        yield return new WaitForSeconds(timer);
        baseMovementSpeed = baseMovementSpeed / 1.5f;
        hasPowerup = false;
    }

    // A powerup that increase's the player's damage output
    IEnumerator DamageMod()
    {
        hasDamageMod = false;
        // baseDamage 20 becomes 25 for 5 s, then 20 again.
        baseDamage = baseDamage * 1.25f;
        timer = 5.0f;
        yield return new WaitForSeconds(timer);
        baseDamage = baseDamage / 1.25f;
        hasPowerup = false;
    }
    // A powerup that makes the player immune to damage
    IEnumerator Invincibility()
    {
        // usedInvincibility, not isInvincible, is what blocks damage for these 4 s.
        usedInvincibility = true;
        hasInvincibility = false;
        timer = 4.0f;
        yield return new WaitForSeconds(timer);
        usedInvincibility = false;
        hasPowerup = false;
    }

    // A powerup that increase's the player's rate of fire
    IEnumerator RapidFire()
    {
        hasRapidFire = false;
        // The base rate is saved and restored, while the fire timer is forced to 0.15 at the start
        // and 0.2 at the end; only baseAttackRate is written, not the attackRate that Shoot resets
        // the timer to.
        float startRate = baseAttackRate;
        attackRateTimer = 0.15f;
        baseAttackRate = 0.15f;
        timer = 6.0f;
        yield return new WaitForSeconds(timer);
        attackRateTimer = 0.20f;
        baseAttackRate = startRate;
        hasPowerup = false;
    }

    public void SlowStart(float slowTime, float slowAmount)
    {
        // Runs SlowPlayer on this component, so the slow keeps going even if the caller is
        // destroyed.
        StartCoroutine(SlowPlayer(slowTime, slowAmount));
    }

    // Slows player's movement by an inputted amount for a certain amount of time
    public IEnumerator SlowPlayer(float slowTime, float slowAmount)
    {
        // slowAmount is a multiplier: 0.5 halves the base speed for slowTime seconds, and dividing
        // afterwards restores it; isCurrentlySlowed is only cleared here.
        baseMovementSpeed *= slowAmount;
        yield return new WaitForSeconds(slowTime);
        baseMovementSpeed /= slowAmount;
        isCurrentlySlowed = false;
    }
}
