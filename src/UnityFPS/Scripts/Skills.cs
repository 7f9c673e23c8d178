/*
 * Turns a player's unlocked skills into stat bonuses, timed effects, spawned objects and
 * input-triggered abilities. Boolean flags, set by the loadout in Start or by any code that can
 * reach the public fields, decide which blocks of Update run each frame. Update ticks cooldowns
 * and stack decay, raises request flags such as healAttack for GRHealAttack and AAAttack to act
 * on, and starts ability coroutines when the input actions fire. Getter methods return each
 * skill's bonus, and ArmorUpdate, DamageUpdate, ROFUpdate, MoveUpdate and the critical updates add
 * those bonuses to the base stats and write them into the cached Player. Stack counters are raised
 * by AddStack, AddOStack, AddRFStack, ChargingPower and ChargingFire, none of which is called
 * within this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Skills : MonoBehaviour
{


    /// <summary>
    /// ArmadaShips overwrites Ship1 to Ship4 with spawned instances. While A is set, Update rotates
    /// all four every frame, so they must refer to live objects by then.
    /// </summary>
    public GameObject Ship1;
    public GameObject Ship2;
    public GameObject Ship3;
    public GameObject Ship4;
    /// <summary>
    /// Lets ArmadaShips spawn only once. Nothing here resets it, so clearing A and setting it again
    /// reuses the same four ships.
    /// </summary>
    private bool armadaCalled = false;

    /// <summary>
    /// Update sets healAttack and AAattack to true when their countdowns expire. Nothing in this
    /// class sets them back to false, so they stay raised until other code reads them and calls
    /// GRHealAttack or AAAttack.
    /// </summary>
    public bool healAttack = false;
    public bool AAattack = false;
    /// <summary>
    /// Kept between 0 and 10: AddStack stops at 10, and Update removes one stack every
    /// baseAttackAUCountDown seconds.
    /// </summary>
    public int AUstacks = 0;
    /// <summary>
    /// Changed only by AddAggro and RemoveAggro, with no lower bound. FervorOfBattle and the two
    /// DefenseMechanism getters read it.
    /// </summary>
    public float aggroedNum = 0;
    private float maxHealthGained = 0;

    /// <summary>
    /// Skill flags. Start sets some of them from the loadout. Each one gates a block in Update or a
    /// bonus getter, and because they are public, the inspector or other components can set more.
    /// </summary>
    public bool GR = false;
    public bool HS = false;
    public bool AA = false;
    public bool AU = false;
    public bool HD = false;
    public bool FoB = false;
    public bool A = false;
    public bool VS = false;
    public bool BF = false;
    public bool HM = false;
    public bool PS = false;
    public bool SR = false;
    public bool DM = false;
    public bool O = false;
    public bool RF = false;
    public bool LC = false;
    public bool C = false;
    public bool Co = false;
    public bool WD = false;
    public bool TC = false;
    public bool CG = false;
    public bool FF = false;
    public bool TF = false;
    public bool CP = false;
    public bool CF = false;
    public bool BtM = false;
    public bool PUtV = false;
    public bool LS = false;
    public bool FMJ = false;
    public bool Cr = false;
    public bool LotD = false;
    public bool DB = false;
    public bool CR = false;
    public bool LB = false;
    public bool PL = false;
    public bool ED = false;
    public bool TB = false;
    public bool RR = false;
    public bool Ab = false;
    public bool TM = false;

    /// <summary>
    /// Update subtracts Time.deltaTime from these timers. Fields with no initializer start at 0
    /// unless set in the inspector, so for example GR raises healAttack on its first frame.
    /// </summary>
    public float attackGRCountDown;
    public float attackAACountDown;
    public float attackRFCountDown;
    public float coherenceCooldown;
    public float healthTimer = 1f;
    public float hullMendingCooldown;
    public float phaserLaserCooldown;
    public float tripMineCooldown;
    public float attackOCountDown = 7;
    public int OStacks = 0;

    public float powerSurgeCooldown;
    public float waveDashCooldown;
    /// <summary>
    /// Only 0 or 1, because AddRFStack stops at 1.
    /// </summary>
    private int RFStacks= 0;
    public float waveDashForce;
    public GameObject timeCapsule;

    public float attackAUCountDown = 5;

    /// <summary>
    /// Each hit adds half its damage, truncated. Once the count reaches 100, the matching bonus
    /// window opens.
    /// </summary>
    private int chargingPowerStacks = 0;
    private int chargingFireStacks = 0;
    public float chargingCountdown = 6;
    public float chargingFireCountdown = 6;
    /// <summary>
    /// Counts down in Update whether or not CG is set; ChargeGate checks CG and the other
    /// conditions itself.
    /// </summary>
    public float chargeGateCooldown = 30;
    /// <summary>
    /// Reset targets for the live timers. PassiveCooldownReduction and ActiveCooldownReduction
    /// shrink them once, so the reduction takes effect the next time each timer is reset.
    /// </summary>
    public float baseAttackOCountDown = 7;
    public float baseAttackGRCountDown = 8;
    public float baseAttackAACountDown = 12;
    public float baseAttackRFCountDown = 2;
    public float baseChargingCountdown = 6;
    public float baseAttackAUCountDown = 5;
    public float baseChargeGateCooldown = 30;
    public float baseCoherenceCooldown = 5;
    public float doomBladeCountdown = 1f;
    public float basePowerSurgeCooldown = 50f;
    public float baseWaveDashCooldown = 12f;
    public float basePhaserLaserCooldown = 45f;
    public float baseEnhancedDoomCooldown = 2f;
    public float baseTripMineCooldown = 25f;

    public float enhancedDoomCooldown = 2f;

    public float baseTimeCapsuleCooldown = 35f;

    public float baseSonicRiftsCooldown = 35f;

    public float baseHullMendingCooldown = 80f;

    public float sonicRiftsCooldown = 35f;

    public float timeCapsuleCooldown = 35f;

    /// <summary>
    /// Lifetime of a spawned gate. Update resets it to a literal 8, so Clarity does not shorten it.
    /// </summary>
    public float GateCountdown = 8f;

    /// <summary>
    /// True only during the window after the matching stack count reaches 100. ChargingPowerDmg and
    /// ChargingFireROF read them.
    /// </summary>
    private bool CPower = false;
    private bool CFire = false; 

    public GameObject ChargeGateCircle;

    public bool chargeGateCalled = false;

    /// <summary>
    /// Not set in this class; ChargeGateMovement grants its speed bonus only while it is true.
    /// </summary>
    public bool insideCG = false;

    /// <summary>
    /// TripleBarrage toggles elements 0 and 1 every frame, so the array needs at least two entries.
    /// </summary>
    public GameObject[] TriBFiringLocs;

    public GameObject TriBullets;

    public GameObject SurvTriBullets;


    /// <summary>
    /// DoomBlades replaces both slots with spawned blades, which Update then positions and rotates.
    /// </summary>
    public GameObject[] DoomBladeObjects = new GameObject[2];

    private bool doomBladesCalled = false;

    /// <summary>
    /// While true, DoomBladeMovement adds 4% speed. Update clears it after DBCountDownTimer (0.75
    /// s) has run out.
    /// </summary>
    public bool DBMovement = false;

    public GameObject AfterburnerCollider;

    public GameObject AfterburnerTrailElement;

    public float DBCountDownTimer = 0.75f;

    public GameObject LashingBlitzCollider;

    public GameObject PhaserLaserCollider;

    public bool enhancedDoomBlades = false;

    /// <summary>
    /// These two flags make the blades snap to their spacing once per change of mode rather than
    /// every frame, which would undo the orbit.
    /// </summary>
    private bool spaceChangedLarge = false;

    private bool spaceChangedSmall = false;

    public GameObject TripMineSpawnable;

    public bool passiveCooldownCalled = false;

    public bool activeCooldownCalled = false;

    private bool breakTheMachineCalled = false;

    /// <summary>
    /// Tracks placed mines. Destroyed Unity objects compare equal to null, which is how the Update
    /// check removes mines that have gone off.
    /// </summary>
    private List<GameObject> tripMineList = new List<GameObject>();

    public GameObject ReactorRet;

    public GameObject SonicRiftShoot;

    public float riftDamage;

    /// <summary>
    /// While Ab is set, one AfterburnerCollider is spawned every 0.25 s.
    /// </summary>
    private float AfterburnerTimer = 0.25f;

    private bool DMACalled = false;

    /// <summary>
    /// The fraction of max health that ShieldExplode grants as shield. BtM raises it from 0.5 to 1.
    /// </summary>
    private float powerSurgePercentage = 0.5f;

    private float phaserLaserCastTime = 0.6f;

    public GameObject ArmadaShip;

    public GameObject DoomBladeSpawnable;

    /// <summary>
    /// The last enemy passed to PumpUpTheVolume; it is compared by reference to decide whether to
    /// heal.
    /// </summary>
    private GameObject EncryptedEnemy;

    private GameObject ChainEnemy;

    public int chainStacks = 0;

    public bool armorAttack = false;

    private Player player;

    private PlayerInputActions inputAction; //Compiles and finds all linked inputs even from other scripts like uncle player communication

    public LoadoutData SOLoadoutData;
/////////////////////////////////////
    private void Awake()
    {
        // Created in Awake because Unity runs Awake before OnEnable, which enables this instance
        // straight away.
        inputAction = new PlayerInputActions();
        //OnEnable is called when an object is enabled, not awake which is when an object initializes
    }
    private void OnEnable()
    {
        // The triggered checks in Update only report presses while the actions are enabled.
        inputAction.Enable();
    }

    private void OnDisable()
    {
        inputAction.Disable();
    }
////////////////////////////////////

    // Start is called before the first frame update
    void Start()
    {
        // Every other method dereferences player. Unity runs Start before the first Update, so it
        // is cached by then.
        player = GetComponent<Player>();
        // SOLoadoutData must be assigned. Any loadout other than the three below leaves every flag
        // at its default.
        switch (SOLoadoutData.Loadout)
        {
            case LoadoutData.Loadouts.Power:
                PL = true;
                TB = true;
                PUtV = true;
                O = true;
                // Added once to baseDamage; DamageUpdate then stacks the skill bonuses on top of
                // it.
                player.baseDamage += 15;
                break;

            case LoadoutData.Loadouts.Utility:
                WD = true;
                HM = true;
                O = true;
                TF = true;
                break;

            case LoadoutData.Loadouts.Vitality:
                HM = true;
                AU = true;
                GR = true;
                PL = true;
                player.baseDamage += 10;
                // Cuts baseAttackRate by a fifth, for example 1.0 becomes 0.8. ROFUpdate starts
                // from this value.
                player.baseAttackRate -= player.baseAttackRate * 0.20f;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Both run every frame but apply once each, guarded by their called flags, so gaining C or
        // Co later still takes effect on the next frame.
        PassiveCooldownReduction();
        ActiveCooldownReduction();

        // Applies the BtM upgrades once. The dash force boost is additive: +50 in survival mode
        // and +100 otherwise.
        if (BtM == true && breakTheMachineCalled == false)
        {
            if(GameManager.instance.survival == true)
            {
                powerSurgePercentage = 1f;
                waveDashForce += 50f;
                phaserLaserCastTime = 0.4f;
            }
            else
            {
                powerSurgePercentage = 1f;
                waveDashForce += 100f;
                phaserLaserCastTime = 0.4f;
            }

            breakTheMachineCalled = true;
        }

        // At zero this only raises healAttack. The countdown keeps falling, and the flag is set
        // again every frame until GRHealAttack resets the countdown.
        if (GR)
        {
            attackGRCountDown -= Time.deltaTime;
            if (attackGRCountDown <= 0)
            {
                GreaterRestoration();
            }
        }

        if (Co)
        {
            coherenceCooldown -= Time.deltaTime;
            if (coherenceCooldown <= 0)
            {
                CoherenceArmor();
            }
        }

        if (AA)
        {
            attackAACountDown -= Time.deltaTime;
            if (attackAACountDown <= 0)
            {
                AgilityAttacks();
            }
        }

        // While AUstacks is 0 the countdown is not reset and keeps falling. A stack added after a
        // pause therefore finds it already at or below zero and is removed on the next frame.
        if (AU)
        {
            attackAUCountDown -= Time.deltaTime;
            if (attackAUCountDown <= 0 && AUstacks > 0)
            {
                Debug.Log("REMOVE");
                AUstacks -= 1;
                attackAUCountDown = baseAttackAUCountDown;
            }
        }

        // Unlike AU, which decays one stack at a time, expiry here clears every stack at once.
        if (O)
        {

            attackOCountDown -= Time.deltaTime;
            if (attackOCountDown <= 0 && OStacks > 0)
            {
                    OStacks = 0;
                attackOCountDown = baseAttackOCountDown;
            }

        }

        if (RF)
        {

            attackRFCountDown -= Time.deltaTime;
            if (attackRFCountDown <= 0 && RFStacks > 0)
            {
                RFStacks -= 1;
                attackRFCountDown = 0;

            }
        }

        // FindWithTag returns only the first object tagged ChargeGate. That object is destroyed
        // after GateCountdown runs out, which also allows a new gate to spawn.
        if (CG && chargeGateCalled)
        {
            GameObject ChargeGate;
            ChargeGate = GameObject.FindWithTag("ChargeGate");
            GateCountdown -= Time.deltaTime;

            if(GateCountdown <= 0)
            {
                    Destroy(ChargeGate);
                    chargeGateCalled = false;
                    GateCountdown = 8;
            }
                
        }

        // For example, hits of 60 damage add 30 stacks each, so the fourth hit reaches 120. CPower
        // then lasts chargingCountdown seconds before the stacks and the countdown reset.
        if (CP && chargingPowerStacks >= 100)
        {
            CPower = true;
            chargingCountdown -= Time.deltaTime;

            if(chargingCountdown <= 0)
            {
                CPower = false;
                chargingPowerStacks = 0;
                chargingCountdown = baseChargingCountdown;

            }
        }


        // Shows the stack count only once it reaches 100, and clears the text at 0. The reset uses
        // baseChargingCountdown, not a separate fire value.
        if (CF)
        {
            if (chargingFireStacks == 0)
            {
                player.CFText.text = "";
            }
            if(chargingFireStacks >= 100)
            {
                CFire = true;
                chargingFireCountdown -= Time.deltaTime;
                player.CFText.text = (chargingFireStacks + "");

                if(chargingFireCountdown <= 0)
                {
                    CFire = false;
                    chargingFireStacks = 0;
                    chargingFireCountdown = baseChargingCountdown;
                }

            }
        }

        // Every baseChargeGateCooldown seconds a gate is attempted. ChargeGate spawns one only if
        // CG is set, health is at or below half, and no gate is active.
        chargeGateCooldown -= Time.deltaTime;

        if(chargeGateCooldown <= 0)
        {
            ChargeGate();
            chargeGateCooldown = baseChargeGateCooldown;
            
        }

        // The ships orbit the player around world up at 50 degrees per second. Being parented,
        // they also follow the player's movement.
        if(A == true)
        {
            if(armadaCalled == false)
            {
                ArmadaShips();
            }

            Ship1.transform.RotateAround(transform.position, Vector3.up, 50f* Time.deltaTime);
            Ship2.transform.RotateAround(transform.position, Vector3.up, 50f * Time.deltaTime);
            Ship3.transform.RotateAround(transform.position, Vector3.up, 50f * Time.deltaTime);
            Ship4.transform.RotateAround(transform.position, Vector3.up, 50f * Time.deltaTime);
        }

        
        if(DB == true)
        {
            if(doomBladesCalled == false)
            {
                this.DoomBlades();
            }

            // Plain blades sit 0.5 either side of the player on world x, and enhanced blades sit 1
            // away. Each position is set once, and the orbit continues from there.
            if (enhancedDoomBlades == false)
            {
                if(spaceChangedSmall == false)
                {
                    spaceChangedLarge = false;
                    DoomBladeObjects[0].transform.position = new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z);
                    DoomBladeObjects[1].transform.position = new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z);
                    spaceChangedSmall = true;
                }
                
            }
            else if (enhancedDoomBlades == true && spaceChangedLarge == false)
            {
                spaceChangedSmall = false;
                DoomBladeObjects[0].transform.position = new Vector3(transform.position.x + 1f, transform.position.y, transform.position.z);
                DoomBladeObjects[1].transform.position = new Vector3(transform.position.x - 1f, transform.position.y, transform.position.z);
                spaceChangedLarge = true;
            }

            // While enhanced, the blades drain 4 health per second, or 3 with BtM. The countdown
            // only resets while enhanced, so if it is already at or below 0 when enhancing starts,
            // the first drain happens at once.
            doomBladeCountdown -= Time.deltaTime;
            if(doomBladeCountdown <= 0 && enhancedDoomBlades == true)
            {
                if(BtM == false)
                {
                    player.currentHealth -= 4;
                }
                else if ( BtM == true)
                {
                    player.currentHealth -= 3;
                }
                
                
                doomBladeCountdown = 1;
            }

            DoomBladeObjects[0].transform.RotateAround(transform.position, Vector3.up, 50f * Time.deltaTime);
            DoomBladeObjects[1].transform.RotateAround(transform.position, Vector3.up, 50f * Time.deltaTime);
        }

        


        // Active cooldowns tick even when the skill is not owned, so a skill gained later is ready
        // immediately if its timer has run out.
        hullMendingCooldown -= Time.deltaTime;

        if (HM)
        {
            // HM, PS and SR share the VitalityActive input. One press fires every owned skill
            // among them whose cooldown is ready.
            if(inputAction.PlayerControls.VitalityActive.triggered && hullMendingCooldown <= 0)
            {
                HullMending();
                hullMendingCooldown = baseHullMendingCooldown;
            }
        } 

        powerSurgeCooldown -= Time.deltaTime;

        if (PS)
        {
            if (inputAction.PlayerControls.VitalityActive.triggered && powerSurgeCooldown <= 0)
            {
                StartCoroutine("ShieldExplode");
                powerSurgeCooldown = basePowerSurgeCooldown;

            }
        } 

        sonicRiftsCooldown -= Time.deltaTime;

        if (SR)
        {
            if (inputAction.PlayerControls.VitalityActive.triggered && sonicRiftsCooldown <= 0)
            {
                if(BtM == false)
                {
                    // For example, armour 40 gives 12 + 10 = 22, or 16 + 16 = 32 with BtM. The
                    // value is set just before the rifts start and is public for other code to
                    // read.
                    riftDamage = 12 + (0.25f * player.armour);
                }
                else if(BtM == true)
                {
                    riftDamage = 16 + (0.40f * player.armour);
                }
                StartCoroutine("SonicRifts");
                sonicRiftsCooldown = baseSonicRiftsCooldown;
            }
        }

        waveDashCooldown -= Time.deltaTime;

        // Blocked while the player's controls are locked. Survival mode uses the dash with brief
        // invincibility; other modes use the plain impulse.
        if (WD && !player.lockControls && waveDashCooldown <= 0)
        {
            if(inputAction.PlayerControls.UtilityActive.triggered)
            {
                if(GameManager.instance.survival == true)
                {
                    StartCoroutine(WaveDashInvulnerable());
                    waveDashCooldown = baseWaveDashCooldown;
                }
                else
                {
                    WaveDashVulnerable();
                    waveDashCooldown = baseWaveDashCooldown;
                }
            }


        }

        timeCapsuleCooldown -= Time.deltaTime;

        if (TC)
        {
            if (inputAction.PlayerControls.UtilityActive.triggered && timeCapsuleCooldown <= 0)
            {
                TimeCapsule();
                timeCapsuleCooldown = baseTimeCapsuleCooldown;
            }
                
        }

        // The trail and the survival icon are switched every frame to match Ab.
        if (Ab)
        {
            AfterburnerTrailElement.SetActive(true);
            if(GameManager.instance.survival == true)
            {
                player.imgAfterburner.enabled = true;
            }
            AfterburnerTimer -= Time.deltaTime;

            if(AfterburnerTimer <= 0)
            {
                Afterburner();
                AfterburnerTimer = 0.25f;
            }
        }
        else
        {
            AfterburnerTrailElement.SetActive(false);
            if(GameManager.instance.survival == true)
            {
                player.imgAfterburner.enabled = false;
            }
        }

        // PL, ED and TM share the PowerActive input, so one press can fire each of them whose
        // cooldown is ready.
        phaserLaserCooldown -= Time.deltaTime;

        if (PL)
        {
            if (inputAction.PlayerControls.PowerActive.triggered && phaserLaserCooldown <= 0)
            {
                StartCoroutine("PhaserLaser");
                phaserLaserCooldown = basePhaserLaserCooldown;
            }
        }

        enhancedDoomCooldown -= Time.deltaTime;
        if (ED)
        {
            if (inputAction.PlayerControls.PowerActive.triggered && enhancedDoomCooldown <= 0)
            {
                EnhancedDoom();
                enhancedDoomCooldown = baseEnhancedDoomCooldown;
            }
        }

        tripMineCooldown -= Time.deltaTime;

        if (TM)
        {
            if(inputAction.PlayerControls.PowerActive.triggered && tripMineCooldown <= 0)
            {
                // The mine cap is 5, or 8 with BtM. At the cap the press is ignored and the
                // cooldown does not restart.
                tripMineList.RemoveAll(mine => mine == null); //mines that went off are gone
                if(BtM == false)
                {
                    if(tripMineList.Count < 5)
                    {
                        TripMine();
                        tripMineCooldown = baseTripMineCooldown;
                    }
                }
                else if (BtM == true && tripMineList.Count < 8)
                {
                        TripMine();
                        tripMineCooldown = baseTripMineCooldown;
                }
                
            }
        }

        if (DBMovement == true)
        {
            DBCountDownTimer -= Time.deltaTime;
            if(DBCountDownTimer <= 0)
            {
                DBMovement = false;
                DBCountDownTimer = 0.75f;
            }
        }

        // Runs every frame, so the barrage firing points always match TB.
        TripleBarrage();
    }

    /// <summary>
    /// Only raises the request; the heal itself happens in GRHealAttack.
    /// </summary>
    private void GreaterRestoration()
    {
        if(GR == true)
        {
            healAttack = true;
        }
        
    }

    private void CoherenceArmor()
    {
        if(Co == true)
        {
            armorAttack = true;
        }
    }


    /// <summary>
    /// Heals 10% of max health, for example +20 at 200 max, with no cap applied here. It also
    /// restarts the GR timer, which stops Update from raising healAttack again.
    /// </summary>
    public void GRHealAttack()
    {
        player.currentHealth += (0.10f * player.maxHealth);
        attackGRCountDown = baseAttackGRCountDown; // Sets attack cooldown
        AkSoundEngine.PostEvent("Play_HealSound", gameObject);

    }

    /// <summary>
    /// Adds 5 shield and restarts the Co timer.
    /// </summary>
    public void CoArmorAttack()
    {
        player.shield += 5;
        coherenceCooldown = baseCoherenceCooldown;
        AkSoundEngine.PostEvent("Play_HealSound", gameObject);

    }

    /// <summary>
    /// Heals 3% of the damage passed in, for example 1.5 for a 50-damage hit. HS is not checked
    /// here.
    /// </summary>
    public void HSHealAttack(float damage)
    {
        player.currentHealth += 0.03f * damage;
    }

    private void AgilityAttacks()
    {
        if(AA == true)
        {
            AAattack = true;
        }
    }

    /// <summary>
    /// Sets speed back to base, discarding any bonus MoveUpdate wrote in the meantime.
    /// </summary>
    private void UndoMovement()
    {
        player.movementSpeed = player.baseMovementSpeed;
    }

    /// <summary>
    /// Healing is 2 + 8% armour + 2% damage; with armour 25 and damage 50 that is 2 + 2 + 1 = 5.
    /// Speed is multiplied by 1.15, and UndoMovement restores base speed 2 s later.
    /// </summary>
    public void AAAttack()
    {//Agility Attacks
        float lostPercentage = (player.maxHealth - player.currentHealth) / player.maxHealth;
        float healing = 2f + (0.08f * player.armour) + (0.02f * (player.damage));
        player.currentHealth += healing;
        player.movementSpeed = player.movementSpeed * 1.15f;
        attackAACountDown = baseAttackAACountDown; // Sets attack cooldown
        AkSoundEngine.PostEvent("Play_HealSound", gameObject);
        Invoke("UndoMovement", 2);
    }

    //Armor go up
    public float ArmorUP()
    {
        // Gives 2 armour per stack up to 20, for example 4 stacks give 8. When AU is off it hides
        // the icon and returns 0.
        if (AU)
        {
            if(player.goAU != null)
            {
                player.goAU.SetActive(true);
            }
            if(AUstacks == 0)
            {
                player.AUText.text = "";
            }
            //Linear Scaling This doesn't work for multiple instance, each additional one would have a max of 10 with 0 starting
            if (AUstacks < 10)
            {
                return 2f * AUstacks;
            }
            else return 20f;

        }
        else 
        {
            if (player.goAU != null)
            {
                player.goAU.SetActive(false);
            }
            return 0;
        }
        
    }

    public float HDarmor()
    {
        if (HD)
        {
            if (player.goHD != null)
            {
                player.goHD.SetActive(true);
            }
            // Armour is 4 plus 21 times the fraction of health lost. For example, 40 of 100 health
            // left gives 4 + 12.6 = 16.6, shown as +17. It reaches 25 at zero health.
            float lostPercentage = (player.maxHealth - player.currentHealth) / player.maxHealth;
            float generatedArmor = 4f + (lostPercentage * 21f);
            player.HDText.text= "+" + generatedArmor.ToString("f0") + "\nARMOR";
            return generatedArmor;
        }

        else
        {
            if (player.goHD != null)
            {
                player.goHD.SetActive(false);
            }
            return 0;
        }

        
    }

    /// <summary>
    /// Ignores calls once 10 stacks are held, leaving the text unchanged.
    /// </summary>
    public void AddStack()
    {
        if (AUstacks < 10)
        {
            AUstacks += 1;
            player.AUText.text = (AUstacks + "");
        }
    }

    public float FervorOfBattle()
    {
        if (FoB)
        {
            if (player.goFob != null)
            {
                player.goFob.SetActive(true);
            }
            // Gives 1.5 armour per aggroed enemy, capped at 22.5, which is reached at 15 enemies.
            float armorGained = 1.5f * aggroedNum;
            if (armorGained > 22.5)
            {
                armorGained = 22.5f;
            }
            player.FoBText.text = "+" + armorGained.ToString("f0") + "\nARMOR";
            return armorGained;
        }
        else
        {
            if (player.goFob != null)
            {
                player.goFob.SetActive(false);
            }
            return 0;
        }
    }

    /// <summary>
    /// Adds 10% of max health as damage in survival mode and 3% otherwise; at 200 max health that
    /// is 20 or 6.
    /// </summary>
    public float VitalStrikes()
    {
        if (VS)
        {
            if(GameManager.instance.survival == true)
            {
                return 0.10f * player.maxHealth;
            }
            return 0.03f * player.maxHealth;
        }
        else return 0;

    }

    /// <summary>
    /// Adds 12% of armour as damage, for example 6 at 50 armour.
    /// </summary>
    public float BruteForce()
    {
        if (BF)
        {
            return 0.12f * player.armour;
        }
        else return 0;
    }


    
    /// <summary>
    /// Spawns the four ships 0.25 apart in a cross on world x and z, then parents them so they move
    /// with the player.
    /// </summary>
    public void ArmadaShips()
    {
        Debug.Log("Armada");
        Ship1 = Instantiate(ArmadaShip, new Vector3(transform.position.x + 0.25f, transform.position.y, transform.position.z), transform.rotation);
        Ship2 = Instantiate(ArmadaShip, new Vector3(transform.position.x - 0.25f, transform.position.y, transform.position.z), transform.rotation);
        Ship3 = Instantiate(ArmadaShip, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.25f), transform.rotation);
        Ship4 = Instantiate(ArmadaShip, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.25f), transform.rotation);
        Ship1.transform.SetParent(transform);
        Ship2.transform.SetParent(transform);
        Ship3.transform.SetParent(transform);
        Ship4.transform.SetParent(transform);

        armadaCalled = true;
    }

    public void HullMending()
    {
        if (HM)
        {
            StartCoroutine("HullMendingNumer");
            AkSoundEngine.PostEvent("Play_HullMending", gameObject);

        }
        
    }

    /// <summary>
    /// Heals over 40 ticks of 0.1 s, about 4 s in total. The total is 20% of max health, or all of
    /// it with BtM; at 200 max that is 1 per tick, or 5 with BtM.
    /// </summary>
    IEnumerator HullMendingNumer()
    {
        float healthGain = 0;
        if (BtM == false)
        {
            healthGain = player.maxHealth * 0.20f / 40;
        }
        else if (BtM == true)
        {
            healthGain = player.maxHealth / 40;
        }

        for (int tick = 0; tick < 40; tick++)
        {
            player.currentHealth += healthGain;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Adds shield, then 3.5 s later deals the whole current shield, including shield from other
    /// sources, to each enemy in player.PSEnemies, then sets shield to 0. At 200 max health the
    /// grant is 100, or 200 with BtM.
    /// </summary>
    IEnumerator ShieldExplode()
    {
        Debug.Log("HRLP PLEASE");

        float shieldGain = powerSurgePercentage * player.maxHealth;

        player.shield += shieldGain;
        yield return new WaitForSeconds(3.5f);

        Debug.Log("Please Sir");

        foreach (var item in player.PSEnemies)
        {
            item.ApplyDamage(player.shield);
            Debug.Log(item);
        }

        player.shield = 0;

        Debug.Log("disabled");
    }

    /// <summary>
    /// Fires 12 rifts, one every 0.5 s, over about 6 s from the player's position and facing.
    /// </summary>
    IEnumerator SonicRifts()
    {
        for (int i = 0; i < 12; i++)
        {
            Instantiate(SonicRiftShoot, transform.position, transform.rotation);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Returns half of base armour while any enemy is aggroed and 0 otherwise. DMACalled only
    /// records whether the bonus was active and does not change the result.
    /// </summary>
    public float DefenseMechanismArmor()
    {
        if (DM)
        {
            float generatedArmor = player.baseArmour * 0.50f;
            if(aggroedNum > 0 )
            {
                DMACalled = true;
                return generatedArmor;
            }
            else if (DMACalled == true && aggroedNum <=0)
            {
                DMACalled = false;
                return 0;
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Despite the variable name, the bonus is 25% of current health while aggroed, for example 30
    /// at 120 health.
    /// </summary>
    public float DefenseMechanismDamage()
    {
        if (DM)
        {
            float missingHealth = player.currentHealth * 0.25f;
            if (aggroedNum > 0)
            {
                return missingHealth;
            }
            return 0;
        }
        else return 0;
    }


    /// <summary>
    /// The getters also toggle their icons and update their texts, so calling this refreshes that
    /// UI as well.
    /// </summary>
    public void ArmorUpdate()
    {
        player.armour = player.baseArmour + HDarmor() + ArmorUP() + FervorOfBattle() + DefenseMechanismArmor();
    }

    /// <summary>
    /// ChargingPowerDmg and ForceFighter read player.damage and attackRate before they are
    /// overwritten. The charging bonus is therefore 20% of the previous total, for example 10 when
    /// the last total was 50.
    /// </summary>
    public void DamageUpdate()
    {
        player.damage = player.baseDamage + VitalStrikes() + BruteForce() + DefenseMechanismDamage() + ForceFighter() + ChargingPowerDmg();
    }

    public void AddAggro()
    {
        aggroedNum += 1;
    }

    public void RemoveAggro()
    {
        aggroedNum -= 1;
    }




    /// <summary>
    /// Reduces attackRate by 3% of base per stack; 5 stacks on a base of 1.0 give 0.15, and the
    /// maximum of 10 gives 30%.
    /// </summary>
    public float OverClock()
    {
        if (O)
        {
            if(OStacks == 0)
            {
                player.OText.text = "";
            }

            if (OStacks <= 10)
            {
                return player.baseAttackRate * (0.03f * OStacks);
            }
            else return 0;
        }
        else return 0;
    }

    public void AddOStack()
    {
        if(OStacks < 10)
        {
            OStacks += 1;
            player.OText.text = (OStacks + "");
        }
    }

    /// <summary>
    /// One stack reduces attackRate by 40% of base.
    /// </summary>
    public float RapidFury()
    {
        if (RF)
        {

            if (RFStacks == 0)
            {
                player.RFText.text = "";
            }
            if (RFStacks <= 1)
            {
                return player.baseAttackRate * (0.4f * RFStacks);
            }
            else return 0;
        }
        else return 0;
    }

    public void AddRFStack()
    {
        if (RFStacks < 1)
        {
            RFStacks += 1;
            if (player.RFText != null)
            {
                player.RFText.text = (RFStacks + "");
            }
        }
    }

    

    /// <summary>
    /// The lost fraction times 25 is floored, then divided by 100. For example, 30 of 100 health
    /// left gives 17.5, floored to 17, so 17% of base speed is added. The maximum is 25%.
    /// </summary>
    public float LastChance()
    {
       if(LC == true)
        {
            float lostPercentage = Mathf.Floor(((player.maxHealth - player.currentHealth) / (player.maxHealth)) * 25) / 100;
            if(lostPercentage > 0)
            {
                return player.baseMovementSpeed * lostPercentage;
            }
            else return 0;
        }
        else return 0;
    }

    /// <summary>
    /// Returns 10% of the cooldown for subtraction, for example 8 becomes 7.2.
    /// </summary>
    public float Clarity(float cooldown)
    {
        return (0.10f * cooldown);
    }

    /// <summary>
    /// Returns 15% of the cooldown for subtraction, for example 80 becomes 68.
    /// </summary>
    public float Coherence(float cooldown)
    {
        return (0.15f * cooldown);
    }

    /// <summary>
    /// The impulse follows the current velocity direction. Unity normalizes a near-zero velocity to
    /// zero, so dashing from a standstill adds no force.
    /// </summary>
    public void WaveDashVulnerable()
    {
        if (WD)
        {
            AkSoundEngine.PostEvent("Play_WaveDash", gameObject);
            Vector3 direction = player.MyRb.velocity.normalized;
            player.MyRb.AddForce(direction * waveDashForce, ForceMode.Impulse);
        }
    }

    /// <summary>
    /// The player is invincible from the end of this frame through the impulse and for the 0.25 s
    /// after it.
    /// </summary>
    public IEnumerator WaveDashInvulnerable()
    {
        player.isInvincible = true;
        yield return new WaitForEndOfFrame();
        AkSoundEngine.PostEvent("Play_WaveDash", gameObject);
        Vector3 direction = player.MyRb.velocity.normalized;
        player.MyRb.AddForce(direction * waveDashForce, ForceMode.Impulse);
        yield return new WaitForSeconds(0.25f);
        player.isInvincible = false;
        StopCoroutine(WaveDashInvulnerable());
        yield return null;
    }

    public void TimeCapsule()
    {
        if(TC == true)
        {
            Transform capsule = Instantiate(timeCapsule.transform, player.bulletSpawnPoint.transform.position, player.bulletSpawnPoint.transform.rotation);
        }
    }

    /// <summary>
    /// Spawns at the bullet spawn point, using the prefab's own rotation rather than the player's.
    /// </summary>
    public void ChargeGate()
    {
        if(CG == true && player.currentHealth <= player.maxHealth / 2 && chargeGateCalled == false)
        {
            Transform circle = Instantiate(ChargeGateCircle.transform, player.bulletSpawnPoint.transform.position, ChargeGateCircle.transform.rotation);
            chargeGateCalled = true;
        }
    }

    /// <summary>
    /// Adds half of the current speed, which MoveUpdate then adds on top of base speed.
    /// </summary>
    public float ChargeGateMovement()
    {
        if(insideCG == true)
        {
            return player.movementSpeed * 0.5f;
        }
        else { return 0; }
    }


    /// <summary>
    /// Adds 0.5 / attackRate damage, for example 1 at an attackRate of 0.5.
    /// </summary>
    public float ForceFighter()
    {
        if (FF == true)
        {
            return (1 / player.attackRate) * 0.5f;
        }

        else return 0;
    }

    /// <summary>
    /// For example, attackRate 0.5 and damage 10 give 1/(3 + 2) = 0.2, so the result is 0.3, which
    /// ROFUpdate subtracts.
    /// </summary>
    public float TempoFighter()
    {
        if (TF == true)
        {
            return player.attackRate - (1/((0.3f * player.damage) + (1 / player.attackRate) ));
        }

        else return 0;
    }

    /// <summary>
    /// Stacks are half the damage, truncated, so a 7-damage hit adds 3. The count is only checked
    /// before adding, so it can pass 100.
    /// </summary>
    public void ChargingPower(float damageDone)
    {
        if (CP == true)
        {
            int stacksCount = (int)(damageDone * 0.5f);
            if(chargingPowerStacks < 100)
            {
                chargingPowerStacks += stacksCount;
            }

        }
    }

    public void ChargingFire(float damageDone)
    {
        if (CF == true)
        {
            int stacksCount = (int)(damageDone * 0.5f);
            if(chargingFireStacks < 100)
            {
                chargingFireStacks += stacksCount;
            }

        }
    }

    public float ChargingPowerDmg()
    {
        if (CPower)
        {
            return player.damage * 0.2f;
        }
        else return 0;
    }

    /// <summary>
    /// Returns half of the current attackRate, which ROFUpdate subtracts from base.
    /// </summary>
    public float ChargingFireROF()
    {
        if(CFire)
        {
            return (player.attackRate * 0.5f);
        }
        else return 0;
    }
    /// <summary>
    /// TempoFighter and ChargingFireROF use the attackRate written by the previous call, so the
    /// result depends on how often this is called.
    /// </summary>
    public void ROFUpdate()
    {
        player.attackRate = player.baseAttackRate - OverClock() - RapidFury() - TempoFighter() - ChargingFireROF();
    }

    public void MoveUpdate()
    {
        player.movementSpeed = player.baseMovementSpeed + LastChance() + ChargeGateMovement() + DoomBladeMovement();
    }

    /// <summary>
    /// Cr adds 5 chance and 0.25 damage; LotD adds 25 chance but takes 0.05 damage.
    /// </summary>
    public void CriticalChanceUpdate()
    {
        player.criticalChance = player.baseCriticalChance + CriticalC() + LuckofTheDrawC();
    }

    public void CriticalDamageUpdate()
    {
        player.criticalDamage = player.baseCriticalDamage + CriticalD() + LuckofTheDrawD();
    }

    IEnumerator WaitFor8Seconds()
    {
        yield return new WaitForSeconds(8);
    }

    /// <summary>
    /// The first hit only records the enemy, and switching to another enemy records it without
    /// healing. Healing starts on the second hit in a row on the same enemy.
    /// </summary>
    public void PumpUpTheVolume(GameObject Enemy, float hpToGain)
    {
        if (PUtV)
        { 
            if(EncryptedEnemy == null)
            {
                Debug.Log("Assinged Enemy");
                EncryptedEnemy = Enemy;
                return;
            }
                
            else if(EncryptedEnemy == Enemy)
            {
                Debug.Log("Gain HP");
                
                player.currentHealth += hpToGain;
                return;
            }


            else if (EncryptedEnemy != Enemy)
            {
                Debug.Log("Assigned New Enemy");
                EncryptedEnemy = Enemy;
            }
        }
    }

    /// <summary>
    /// Spawns 0.15 behind the player along world z, not along the player's facing.
    /// </summary>
    public void Afterburner()
    {
        Instantiate(AfterburnerCollider, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.15f), transform.rotation);
    }

    public void TripleBarrage()
    {
        if(TB)
        {
            if(GameManager.instance.survival == true)
            {
                player.imgTrippleBarrage.enabled = true;
            }
            TriBFiringLocs[0].SetActive(true);
            TriBFiringLocs[1].SetActive(true);
        }
        else 
        {
            if (GameManager.instance.survival == true)
            {
                player.imgTrippleBarrage.enabled = false;
            }
            TriBFiringLocs[0].SetActive(false);
            TriBFiringLocs[1].SetActive(false);
        }
    }

    public float CriticalC()
    {
        if(Cr == true)
        {
            return 5f;
        }
        return 0;
    }

    public float CriticalD()
    {
        if(Cr == true)
        {
            return 0.25f;
        }
        return 0;
    }

    public float LuckofTheDrawC()
    {
        if(LotD == true)
        {
            return 25f;
        }
        return 0;
    }

    public float LuckofTheDrawD()
    {
        if (LotD == true)
        {
            return -0.05f;
        }
        return 0;
    }

    /// <summary>
    /// Spawns both blades 0.5 either side on world x and parents them. Update then handles spacing
    /// and orbit.
    /// </summary>
    public void DoomBlades()
    {
        doomBladesCalled = true;
        DoomBladeObjects[0] = Instantiate(DoomBladeSpawnable, new Vector3(transform.position.x + 0.5f, transform.position.y, transform.position.z), transform.rotation);
        DoomBladeObjects[1] = Instantiate(DoomBladeSpawnable, new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z), transform.rotation);
        DoomBladeObjects[0].transform.SetParent(transform);
        DoomBladeObjects[1].transform.SetParent(transform);
    }

    private float DoomBladeMovement()
    {
        if (DBMovement == true)
        {
            return player.movementSpeed * 0.04f;
        }

        else return 0;
        
    }

    /// <summary>
    /// Repeated hits on the same enemy raise chainStacks from 0 up to 4, so the fifth hit reaches
    /// 4. A new enemy resets the count to 0.
    /// </summary>
    public void ChainReaction(GameObject Enemy)
    {
        if(CR == true)
        {
            if(ChainEnemy == null)
            {
                ChainEnemy = Enemy;
                chainStacks = 0;
            }

            else if (ChainEnemy == Enemy)
            {
                if (chainStacks < 4)
                {
                    chainStacks++;
                    return;
                }
                else return;
            }

            else if (ChainEnemy != Enemy)
            {
                ChainEnemy = Enemy;
                chainStacks = 0;
                return;
            }
        }
    }


    /// <summary>
    /// Returns true only when the given enemy is the one tracked by ChainReaction.
    /// </summary>
    public bool ChainReactCheck(GameObject Enemy)
    {
        if (ChainEnemy == Enemy)
        {
            return true;
        }

        else if (ChainEnemy != Enemy)
        {
            return false;
        }

        return false;

    }

    /// <summary>
    /// Plays the cast sound, then spawns the laser after phaserLaserCastTime (0.6 s, or 0.4 s with
    /// BtM) at the bullet spawn point.
    /// </summary>
    IEnumerator PhaserLaser()
    {
        AkSoundEngine.PostEvent("Play_PhaserLaser", gameObject);
        yield return new WaitForSeconds(phaserLaserCastTime);
        Instantiate(PhaserLaserCollider.transform, player.bulletSpawnPoint.transform.position, player.bulletSpawnPoint.transform.rotation);
    }

    /// <summary>
    /// Toggles enhanced mode, which Update uses for the blade spacing and the health drain.
    /// </summary>
    private void EnhancedDoom()
    {
        if(enhancedDoomBlades == true)
        {
            enhancedDoomBlades = false;
            return;
        }

        if (enhancedDoomBlades == false)
        {
            enhancedDoomBlades = true;
        }
        
    }

    /// <summary>
    /// The mine drops 0.2 to the left on world x. The list is then rebuilt from every object tagged
    /// TripMine, so the cap counts all tagged mines in the scene.
    /// </summary>
    private void TripMine()
    {
        Instantiate(TripMineSpawnable, new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z), transform.rotation);
        tripMineList = new List<GameObject>(GameObject.FindGameObjectsWithTag("TripMine"));
        for(int i = 0; i >= tripMineList.Count; i++)
        {
            tripMineList[i] = null;
            if(tripMineList[i] == true)
            {
                tripMineList.Remove(tripMineList[i]);
            }

        }
    }



    /// <summary>
    /// Switches ReactorRet on for 0.1 s, then off again.
    /// </summary>
    IEnumerator ReactorRetaliation()
    {
        ReactorRet.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        ReactorRet.SetActive(false);
    }




    /// <summary>
    /// Cuts each passive base timer by 10% once, for example GR from 8 to 7.2. Running timers keep
    /// their current value until their next reset.
    /// </summary>
    public void PassiveCooldownReduction()
    {
        if(C == true && passiveCooldownCalled == false)
        {
            baseAttackGRCountDown -= Clarity(baseAttackGRCountDown);
            baseAttackAACountDown -= Clarity(baseAttackAACountDown);
            baseAttackAUCountDown -= Clarity(baseAttackAUCountDown);
            baseAttackOCountDown -= Clarity(baseAttackOCountDown);
            baseAttackRFCountDown -= Clarity(baseAttackRFCountDown);
            baseChargingCountdown -= Clarity(baseChargingCountdown);
            baseChargeGateCooldown -= Clarity(baseChargeGateCooldown);
            passiveCooldownCalled = true;

        }
    }

    /// <summary>
    /// Cuts each active base cooldown by 15% once, for example HM from 80 to 68.
    /// </summary>
    public void ActiveCooldownReduction()
    {
        if (Co == true && activeCooldownCalled == false)
        {
            baseHullMendingCooldown -= Coherence(baseHullMendingCooldown);
            basePowerSurgeCooldown -= Coherence(basePowerSurgeCooldown);
            baseSonicRiftsCooldown -= Coherence(baseSonicRiftsCooldown);
            baseWaveDashCooldown -= Coherence(baseWaveDashCooldown);
            baseTimeCapsuleCooldown -= Coherence(baseTimeCapsuleCooldown);
            basePhaserLaserCooldown -= Coherence(basePhaserLaserCooldown);
            baseEnhancedDoomCooldown -= Coherence(baseEnhancedDoomCooldown);
            baseTripMineCooldown -= Coherence(baseTripMineCooldown);
            activeCooldownCalled = true;
        }
    }

    /// <summary>
    /// Deals (damage + 20) / 4 four times, 1 s apart; at 40 damage that is 15 per tick and 60 in
    /// total over 3 s.
    /// </summary>
    IEnumerator TripMineDmg()
    {
        float temp = (player.damage + 20) / 4;
        player.ApplyDamage(temp);
        yield return new WaitForSeconds(1);
        player.ApplyDamage(temp);
        yield return new WaitForSeconds(1);
        player.ApplyDamage(temp);
        yield return new WaitForSeconds(1);
        player.ApplyDamage(temp);
    }
}
