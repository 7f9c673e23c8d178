/*
 * Runs an upgrade panel with seven stat rows, each a list of Unity UI buttons indexed by tier, and
 * applies every purchase to the component found on the object tagged "Player". Start greys out
 * every button after the first in each row and can disable them. After that, Update runs every
 * frame: it reads the player's per-tier flags, recolours and disables the bought buttons, enables
 * the next button, and makes enabled but unbought buttons pulse. Each of the seventy public tier
 * methods sets one tier flag both here and on the player, changes one player stat by its row's
 * increment, updates the buttons and then calls SaveToFile. The bool lists here and the player's
 * per-row arrays are shared state that Update keeps in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every row works the same way. Tier i of a row uses index i in that row's button list, in its
/// bool list here and in the player's matching array. Because of this, all three must be ordered
/// the same way in the Inspector and on the player.
/// </summary>
public class StatsTree : MonoBehaviour
{
    /// <summary>
    /// Buttons for the health row, with tier 1 at index 0. Start, Update and the purchase methods
    /// all index into it. HealthTier1 to HealthTier9 also touch the next index, so the list needs
    /// at least ten entries for every health method to run.
    /// </summary>
    public List<Button> healthTree;
    /// <summary>
    /// Added, not multiplied, to both maxHealth and currentHealth on each health purchase. With
    /// healthUp 10, buying three tiers adds 30 to each.
    /// </summary>
    public float healthUp;
    public List<Button> armourTree;
    /// <summary>
    /// Added to baseArmour on each armour purchase. The effect is linear: five purchases at 2 add
    /// 10.
    /// </summary>
    public float armourUp;
    public List<Button> movementTree;
    /// <summary>
    /// Multiplier for baseMovementSpeed, so purchases compound. With movementUp 1.1 and a speed of
    /// 5, tier 1 gives 5.5 and tier 2 gives 6.05. A value below 1 lowers the speed, and 0 sets it
    /// to zero for good.
    /// </summary>
    public float movementUp;
    public List<Button> rateOfFireTree;
    /// <summary>
    /// Divisor for baseAttackRate, so purchases compound downward when it is above 1. With fireUp
    /// 1.25, a rate of 0.5 becomes 0.4, then 0.32. A value of 0 makes the float division give
    /// infinity rather than throw.
    /// </summary>
    public float fireUp;
    public List<Button> damageTree;
    /// <summary>
    /// Added to baseDamage on each damage purchase.
    /// </summary>
    public float damageUp;
    public List<Button> critChanceTree;
    /// <summary>
    /// Multiplier for baseCriticalChance. With cCritUp 1.5 and a chance of 0.1, tier 1 gives 0.15
    /// and tier 2 gives 0.225. Nothing here caps the result.
    /// </summary>
    public float cCritUp;
    public List<Button> critDamageTree;
    /// <summary>
    /// Multiplier for baseCriticalDamage, compounding the same way as the crit chance multiplier
    /// above.
    /// </summary>
    public float dCritUp;
    /// <summary>
    /// Health tier flags, one per tier. Update loops over this list's Count, so healthTree and the
    /// player's healthTree must each have at least this many entries, or indexing throws
    /// ArgumentOutOfRange or IndexOutOfRange.
    /// </summary>
    public List<bool> healthTiers;
    public List<bool> armourTiers;
    public List<bool> movementTiers;
    public List<bool> rateOfFireTiers;
    public List<bool> damageTiers;
    public List<bool> critChanceTier;
    /// <summary>
    /// The crit damage row uses the same indexing rules as the other bool lists. Update loops over
    /// its Count while indexing critDamageTree and the player's dCritTree.
    /// </summary>
    public List<bool> critDamageTier;
    /// <summary>
    /// Set once in Start and then read and written by Update and every purchase method. Those
    /// methods all assume Start has already run.
    /// </summary>
    Player playerScript;
    /// <summary>
    /// Set in Start. Every purchase method calls SaveToFile on it, so a scene without a
    /// JsonStatsManager leaves it null and purchases throw at their last step.
    /// </summary>
    JsonStatsManager statsManage;

    // Start is called before the first frame update
    void Start()
    {
        // FindGameObjectWithTag returns null when no object carries the "Player" tag, and the
        // chained GetComponent then throws a NullReferenceException in Start.
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        statsManage = GameObject.FindObjectOfType<JsonStatsManager>();

        // Starts at 1, so the first button of each row keeps its Inspector colour and enabled
        // state and stays the entry point of the row.
        for (int i = 1; i <healthTree.Count; i++)
        {
            // Flat grey marks later tiers as locked. Update later overwrites this with the bought
            // colour or the pulse for the buttons it handles.
            healthTree[i].image.color = new Color32(128, 128, 128, 255);
            // The inner loop does not compare tier j with button i. If any flag in the whole row
            // is false, every button from index 1 onward is disabled. For example, flags [true,
            // false, false] disable buttons 1 and 2, while all-true flags leave them enabled.
            // Update then re-enables only the button after each bought tier.
            for (int j = 0; j < healthTiers.Count; j++)
            {
                if (healthTiers[j] == false)
                {
                    healthTree[i].enabled = false;
                }
            }
        }

        // The armour row gets the same grey-and-disable pass as the health row, driven by
        // armourTiers.
        for (int i = 1; i < armourTree.Count; i++)
        {
            armourTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < armourTiers.Count; j++)
            {
                if (armourTiers[j] == false)
                {
                    armourTree[i].enabled = false;
                }
            }
        }

        // The movement row gets the same pass, driven by movementTiers.
        for (int i = 1; i < movementTree.Count; i++)
        {
            movementTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < movementTiers.Count; j++)
            {
                if (movementTiers[j] == false)
                {
                    movementTree[i].enabled = false;
                }
            }
        }

        // The rate-of-fire row gets the same pass, driven by rateOfFireTiers.
        for (int i = 1; i < rateOfFireTree.Count; i++)
        {
            rateOfFireTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < rateOfFireTiers.Count; j++)
            {
                if (rateOfFireTiers[j] == false)
                {
                    rateOfFireTree[i].enabled = false;
                }
            }
        }

        // The damage row gets the same pass, driven by damageTiers.
        for (int i = 1; i < damageTree.Count; i++)
        {
            damageTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < damageTiers.Count; j++)
            {
                if (damageTiers[j] == false)
                {
                    damageTree[i].enabled = false;
                }
            }
        }

        // The crit chance row gets the same pass, driven by critChanceTier.
        for (int i = 1; i < critChanceTree.Count; i++)
        {
            critChanceTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < critChanceTier.Count; j++)
            {
                if (critChanceTier[j] == false)
                {
                    critChanceTree[i].enabled = false;
                }
            }
        }

        // The crit damage row gets the same pass, driven by critDamageTier.
        for (int i = 1; i < critDamageTree.Count; i++)
        {
            critDamageTree[i].image.color = new Color32(128, 128, 128, 255);
            for (int j = 0; j < critDamageTier.Count; j++)
            {
                if (critDamageTier[j] == false)
                {
                    critDamageTree[i].enabled = false;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        //Checks if the tier is unlocked, if not then the button will be highlighted
        for (int i =0;i<healthTiers.Count;i++)
        {
            // Only buttons that are both unbought and enabled pulse, so disabled locked buttons
            // keep the grey set in Start. The check runs before the unlock step, but the button
            // enabled for tier i+1 is reached later in the same loop, so it starts pulsing in the
            // same frame.
            if ((healthTiers[i] == false) && (healthTree[i].enabled == true))
            {
                // Mathf.PingPong(Time.time, 1) climbs from 0 to 1 and back over two seconds, so
                // the colour swings between grey and white. At Time.time 0.5 or 1.5 the factor is
                // 0.5, the midpoint.
                healthTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.time, 1));
            }

            //When the player gets the stat of the next tier, it will make the button change colour.
            //Then checks for what the next tier should be, it will unlock the button for it and change the current one to true
            if (playerScript.healthTree[i] == true)
            {
                // Copies the player's flag into this panel. This is how tiers bought earlier, or
                // set on the player elsewhere, show up here without a purchase method being
                // called.
                healthTiers[i] = playerScript.healthTree[i];
                // Repeated every frame for each bought tier, so this colour replaces any grey or
                // pulse left from earlier frames.
                healthTree[i].image.color = new Color32(154, 255, 112, 255);
                healthTree[i].enabled = false;
                // The bounds check stops the last tier from reaching past the list. With ten
                // buttons, tier index 9 enables nothing.
                if (i + 1 < healthTree.Count)
                    healthTree[i + 1].enabled = true;
            }
        }


        // Each of the following rows repeats the health pattern with its own lists and colour.
        // Sync runs one way only: a true flag on the player sets the flag here, but a false one
        // never clears it.
        for (int i = 0; i < armourTiers.Count; i++)
        {
            if ((armourTiers[i] == false) && (armourTree[i].enabled == true))
            {
                armourTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.time, 1));
            }
            // Reads the player's armourTree, so that array must be at least as long as
            // armourTiers.
            if (playerScript.armourTree[i] == true)
            {
                armourTiers[i] = playerScript.armourTree[i];
                armourTree[i].image.color = new Color32(154, 255, 112, 255);
                armourTree[i].enabled = false;
                if (i + 1 < armourTree.Count)
                    armourTree[i + 1].enabled = true;
            }
        }

        // The movement row uses the same per-frame sync as the health row.
        for (int i = 0; i < movementTiers.Count; i++)
        {
            if ((movementTiers[i] == false) && (movementTree[i].enabled == true))
            {
                movementTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.time, 1));
            }

            if (playerScript.movementTree[i] == true)
            {
                movementTiers[i] = playerScript.movementTree[i];
                // This colour matches the one MovementTier methods set, so a tier bought by click
                // and one loaded from the player look the same.
                movementTree[i].image.color = new Color32(61, 255, 229, 255);
                movementTree[i].enabled = false;
                if (i + 1 < movementTree.Count)
                    movementTree[i + 1].enabled = true;
            }
        }

        // The rate-of-fire row uses the same per-frame sync as the health row.
        for (int i = 0; i < rateOfFireTiers.Count; i++)
        {
            if ((rateOfFireTiers[i] == false) && (rateOfFireTree[i].enabled == true))
            {
                rateOfFireTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.time, 1));
            }

            if (playerScript.rateOfFireTree[i] == true)
            {
                rateOfFireTiers[i] = playerScript.rateOfFireTree[i];
                // This matches the colour the ROFTier methods set.
                rateOfFireTree[i].image.color = new Color32(61, 255, 229, 255);
                rateOfFireTree[i].enabled = false;
                if (i + 1 < rateOfFireTree.Count)
                    rateOfFireTree[i + 1].enabled = true;
            }
        }

        // The damage row uses the same per-frame sync as the health row.
        for (int i = 0; i < damageTiers.Count; i++)
        {
            if ((damageTiers[i] == false) && (damageTree[i].enabled == true))
            {
                damageTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.time, 1));
            }

            if (playerScript.damageTree[i] == true)
            {
                damageTiers[i] = playerScript.damageTree[i];
                // This matches the colour the DamageTier methods set.
                damageTree[i].image.color = new Color32(255, 102, 102, 255);
                damageTree[i].enabled = false;
                if (i + 1 < damageTree.Count)
                    damageTree[i + 1].enabled = true;
            }
        }

        // The crit chance row reads the player's cCritTree array.
        for (int i = 0; i < critChanceTier.Count; i++)
        {
            if ((critChanceTier[i] == false) && (critChanceTree[i].enabled == true))
            {
                critChanceTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.time, 1));
            }

            // Needs cCritTree to be at least as long as critChanceTier.
            if (playerScript.cCritTree[i] == true)
            {
                critChanceTier[i] = playerScript.cCritTree[i];
                critChanceTree[i].image.color = new Color32(255, 102, 102, 255);
                critChanceTree[i].enabled = false;
                if (i + 1 < critChanceTree.Count)
                    critChanceTree[i + 1].enabled = true;
            }
        }

        // The crit damage row reads the player's dCritTree array.
        for (int i = 0; i < critDamageTier.Count; i++)
        {
            if ((critDamageTier[i] == false) && (critDamageTree[i].enabled == true ))
            {
                critDamageTree[i].image.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(Time.time, 1));
            }

            // Needs dCritTree to be at least as long as critDamageTier.
            if (playerScript.dCritTree[i] == true)
            {
                // Copies the player's flag into the crit damage row, as the other rows do.
                critDamageTier[i] = playerScript.dCritTree[i];
                critDamageTree[i].image.color = new Color32(255, 102, 102, 255);
                critDamageTree[i].enabled = false;
                if (i + 1 < critDamageTree.Count)
                    critDamageTree[i + 1].enabled = true;
            }
        }

    }

    /// <summary>
    /// Each purchase follows the same order: set the local flag, set the player's flag, change the
    /// stat, restyle the button, unlock the next button, and save last so that SaveToFile runs
    /// after the player's fields have changed. No check stops a repeat call, so calling it twice
    /// adds healthUp twice; only the disabled button prevents that through the UI.
    /// </summary>
    public void HealthTier1()
    {
        healthTiers[0] = true;
        playerScript.healthTree[0] = true;
        // Raising maxHealth and currentHealth by the same amount keeps the gap between them. With
        // max 100, current 80 and healthUp 10, the result is 110 and 90.
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[0].image.color = new Color32(154, 255, 112, 255);
        healthTree[0].enabled = false;
        // Enabling tier 2 here means Update starts pulsing it on the next frame, because its flag
        // is still false.
        healthTree[1].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// Tier 2 works like tier 1, shifted by one index. After both, with healthUp 10, maxHealth has
    /// risen by 20.
    /// </summary>
    public void HealthTier2()
    {
        healthTiers[1] = true;
        playerScript.healthTree[1] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[1].image.color = new Color32(154, 255, 112, 255);
        healthTree[1].enabled = false;
        healthTree[2].enabled = true;
        statsManage.SaveToFile();
    }
    public void HealthTier3()
    {
        healthTiers[2] = true;
        playerScript.healthTree[2] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[2].image.color = new Color32(154, 255, 112, 255);
        healthTree[2].enabled = false;
        healthTree[3].enabled = true;
        statsManage.SaveToFile();
    }
    public void HealthTier4()
    {
        healthTiers[3] = true;
        playerScript.healthTree[3] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[3].image.color = new Color32(154, 255, 112, 255);
        healthTree[3].enabled = false;
        healthTree[4].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// Tier 5 touches indices 4 and 5, so the health button list must reach index 5 when this runs.
    /// </summary>
    public void HealthTier5()
    {
        healthTiers[4] = true;
        playerScript.healthTree[4] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[4].image.color = new Color32(154, 255, 112, 255);
        healthTree[4].enabled = false;
        healthTree[5].enabled = true;
        statsManage.SaveToFile();
    }
    public void HealthTier6()
    {
        healthTiers[5] = true;
        playerScript.healthTree[5] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[5].image.color = new Color32(154, 255, 112, 255);
        healthTree[5].enabled = false;
        healthTree[6].enabled = true;
        statsManage.SaveToFile();
    }
    public void HealthTier7()
    {
        healthTiers[6] = true;
        playerScript.healthTree[6] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[6].image.color = new Color32(154, 255, 112, 255);
        healthTree[6].enabled = false;
        healthTree[7].enabled = true;
        statsManage.SaveToFile();
    }
    public void HealthTier8()
    {
        healthTiers[7] = true;
        playerScript.healthTree[7] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[7].image.color = new Color32(154, 255, 112, 255);
        healthTree[7].enabled = false;
        healthTree[8].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// Tier 9 reads healthTree[9], the last index any health method touches, so the health row
    /// needs ten buttons.
    /// </summary>
    public void HealthTier9()
    {
        healthTiers[8] = true;
        playerScript.healthTree[8] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[8].image.color = new Color32(154, 255, 112, 255);
        healthTree[8].enabled = false;
        healthTree[9].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// The final health tier has no next button to enable. It still adds healthUp, giving ten times
    /// healthUp in total when all ten are bought.
    /// </summary>
    public void HealthTier10()
    {
        healthTiers[9] = true;
        playerScript.healthTree[9] = true;
        playerScript.maxHealth = playerScript.maxHealth + healthUp;
        playerScript.currentHealth = playerScript.currentHealth + healthUp;
        healthTree[9].image.color = new Color32(154, 255, 112, 255);
        healthTree[9].enabled = false;
        statsManage.SaveToFile();
    }

    /// <summary>
    /// Armour tiers follow the same flag, stat, button and save order as the health tiers, but only
    /// baseArmour changes.
    /// </summary>
    public void ArmorTier1()
    {
        armourTiers[0] = true;
        playerScript.armourTree[0] = true;
        // The increase is additive. With armourUp 2 and base 5, tier 1 gives 7.
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[0].image.color = new Color32(154, 255, 112, 255);
        armourTree[0].enabled = false;
        armourTree[1].enabled = true;
        statsManage.SaveToFile();
    }
    public void ArmorTier2()
    {
        armourTiers[1] = true;
        playerScript.armourTree[1] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[1].image.color = new Color32(154, 255, 112, 255);
        armourTree[1].enabled = false;
        armourTree[2].enabled = true;
        statsManage.SaveToFile();
    }
    public void ArmorTier3()
    {
        armourTiers[2] = true;
        playerScript.armourTree[2] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[2].image.color = new Color32(154, 255, 112, 255);
        armourTree[2].enabled = false;
        armourTree[3].enabled = true;
        statsManage.SaveToFile();
    }
    public void ArmorTier4()
    {
        armourTiers[3] = true;
        playerScript.armourTree[3] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[3].image.color = new Color32(154, 255, 112, 255);
        armourTree[3].enabled = false;
        armourTree[4].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// After five armour purchases with armourUp 2, baseArmour has risen by 10 from where it
    /// started.
    /// </summary>
    public void ArmorTier5()
    {
        armourTiers[4] = true;
        playerScript.armourTree[4] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[4].image.color = new Color32(154, 255, 112, 255);
        armourTree[4].enabled = false;
        armourTree[5].enabled = true;
        statsManage.SaveToFile();
    }
    public void ArmorTier6()
    {
        armourTiers[5] = true;
        playerScript.armourTree[5] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[5].image.color = new Color32(154, 255, 112, 255);
        armourTree[5].enabled = false;
        armourTree[6].enabled = true;
        statsManage.SaveToFile();
    }
    public void ArmorTier7()
    {
        armourTiers[6] = true;
        playerScript.armourTree[6] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[6].image.color = new Color32(154, 255, 112, 255);
        armourTree[6].enabled = false;
        armourTree[7].enabled = true;
        statsManage.SaveToFile();
    }
    public void ArmorTier8()
    {
        armourTiers[7] = true;
        playerScript.armourTree[7] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[7].image.color = new Color32(154, 255, 112, 255);
        armourTree[7].enabled = false;
        armourTree[8].enabled = true;
        statsManage.SaveToFile();
    }
    public void ArmorTier9()
    {
        armourTiers[8] = true;
        playerScript.armourTree[8] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[8].image.color = new Color32(154, 255, 112, 255);
        armourTree[8].enabled = false;
        armourTree[9].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// The last armour tier enables nothing after it.
    /// </summary>
    public void ArmorTier10()
    {
        armourTiers[9] = true;
        playerScript.armourTree[9] = true;
        playerScript.baseArmour = playerScript.baseArmour + armourUp;
        armourTree[9].image.color = new Color32(154, 255, 112, 255);
        armourTree[9].enabled = false;
        statsManage.SaveToFile();
    }


    /// <summary>
    /// Movement tiers follow the same order. The stat changes by multiplication, so each tier
    /// scales the result of the ones before.
    /// </summary>
    public void MovementTier1()
    {
        movementTiers[0] = true;
        playerScript.movementTree[0] = true;
        // The factor compounds. With movementUp 1.1, ten tiers scale the speed by 1.1 to the tenth
        // power, about 2.59.
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[0].image.color = new Color32(61, 255, 229, 255);
        movementTree[0].enabled = false;
        movementTree[1].enabled = true;
        statsManage.SaveToFile();
    }
    public void MovementTier2()
    {
        movementTiers[1] = true;
        playerScript.movementTree[1] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[1].image.color = new Color32(61, 255, 229, 255);
        movementTree[1].enabled = false;
        movementTree[2].enabled = true;
        statsManage.SaveToFile();
    }
    public void MovementTier3()
    {
        movementTiers[2] = true;
        playerScript.movementTree[2] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[2].image.color = new Color32(61, 255, 229, 255);
        movementTree[2].enabled = false;
        movementTree[3].enabled = true;
        statsManage.SaveToFile();
    }
    public void MovementTier4()
    {
        movementTiers[3] = true;
        playerScript.movementTree[3] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[3].image.color = new Color32(61, 255, 229, 255);
        movementTree[3].enabled = false;
        movementTree[4].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// After five tiers at 1.1, the speed is about 1.61 times its starting value.
    /// </summary>
    public void MovementTier5()
    {
        movementTiers[4] = true;
        playerScript.movementTree[4] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[4].image.color = new Color32(61, 255, 229, 255);
        movementTree[4].enabled = false;
        movementTree[5].enabled = true;
        statsManage.SaveToFile();
    }
    public void MovementTier6()
    {
        movementTiers[5] = true;
        playerScript.movementTree[5] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[5].image.color = new Color32(61, 255, 229, 255);
        movementTree[5].enabled = false;
        movementTree[6].enabled = true;
        statsManage.SaveToFile();
    }
    public void MovementTier7()
    {
        movementTiers[6] = true;
        playerScript.movementTree[6] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[6].image.color = new Color32(61, 255, 229, 255);
        movementTree[6].enabled = false;
        movementTree[7].enabled = true;
        statsManage.SaveToFile();
    }
    public void MovementTier8()
    {
        movementTiers[7] = true;
        playerScript.movementTree[7] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[7].image.color = new Color32(61, 255, 229, 255);
        movementTree[7].enabled = false;
        movementTree[8].enabled = true;
        statsManage.SaveToFile();
    }
    public void MovementTier9()
    {
        movementTiers[8] = true;
        playerScript.movementTree[8] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[8].image.color = new Color32(61, 255, 229, 255);
        movementTree[8].enabled = false;
        movementTree[9].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// The last movement tier enables nothing after it.
    /// </summary>
    public void MovementTier10()
    {
        movementTiers[9] = true;
        playerScript.movementTree[9] = true;
        playerScript.baseMovementSpeed = playerScript.baseMovementSpeed * movementUp;
        movementTree[9].image.color = new Color32(61, 255, 229, 255);
        movementTree[9].enabled = false;
        statsManage.SaveToFile();
    }


    /// <summary>
    /// Rate-of-fire tiers follow the same order, but divide baseAttackRate by fireUp each time.
    /// </summary>
    public void ROFTier1()
    {
        rateOfFireTiers[0] = true;
        playerScript.rateOfFireTree[0] = true;
        // Repeated division compounds. With fireUp 1.25, ten tiers divide the starting value by
        // about 9.31.
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[0].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[0].enabled = false;
        rateOfFireTree[1].enabled = true;
        statsManage.SaveToFile();
    }
    public void ROFTier2()
    {
        rateOfFireTiers[1] = true;
        playerScript.rateOfFireTree[1] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[1].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[1].enabled = false;
        rateOfFireTree[2].enabled = true;
        statsManage.SaveToFile();
    }
    public void ROFTier3()
    {
        rateOfFireTiers[2] = true;
        playerScript.rateOfFireTree[2] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[2].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[2].enabled = false;
        rateOfFireTree[3].enabled = true;
        statsManage.SaveToFile();
    }
    public void ROFTier4()
    {
        rateOfFireTiers[3] = true;
        playerScript.rateOfFireTree[3] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[3].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[3].enabled = false;
        rateOfFireTree[4].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// After five tiers at 1.25, baseAttackRate is about 0.33 of its starting value.
    /// </summary>
    public void ROFTier5()
    {
        rateOfFireTiers[4] = true;
        playerScript.rateOfFireTree[4] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[4].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[4].enabled = false;
        rateOfFireTree[5].enabled = true;
        statsManage.SaveToFile();
    }
    public void ROFTier6()
    {
        rateOfFireTiers[5] = true;
        playerScript.rateOfFireTree[5] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[5].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[5].enabled = false;
        rateOfFireTree[6].enabled = true;
        statsManage.SaveToFile();
    }
    public void ROFTier7()
    {
        rateOfFireTiers[6] = true;
        playerScript.rateOfFireTree[6] = true;
        playerScript.baseAttackRate =playerScript.baseAttackRate / fireUp;
        rateOfFireTree[6].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[6].enabled = false;
        rateOfFireTree[7].enabled = true;
        statsManage.SaveToFile();
    }
    public void ROFTier8()
    {
        rateOfFireTiers[7] = true;
        playerScript.rateOfFireTree[7] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[7].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[7].enabled = false;
        rateOfFireTree[8].enabled = true;
        statsManage.SaveToFile();
    }
    public void ROFTier9()
    {
        rateOfFireTiers[8] = true;
        playerScript.rateOfFireTree[8] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[8].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[8].enabled = false;
        rateOfFireTree[9].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// The last rate-of-fire tier enables nothing after it.
    /// </summary>
    public void ROFTier10()
    {
        rateOfFireTiers[9] = true;
        playerScript.rateOfFireTree[9] = true;
        playerScript.baseAttackRate = playerScript.baseAttackRate / fireUp;
        rateOfFireTree[9].image.color = new Color32(61, 255, 229, 255);
        rateOfFireTree[9].enabled = false;
        statsManage.SaveToFile();
    }


    /// <summary>
    /// Damage tiers follow the same order and add damageUp to baseDamage each time.
    /// </summary>
    public void DamageTier1()
    {
        damageTiers[0] = true;
        playerScript.damageTree[0] = true;
        // The increase is additive. With damageUp 3, ten tiers add 30.
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[0].image.color = new Color32(255, 102, 102, 255);
        damageTree[0].enabled = false;
        damageTree[1].enabled = true;
        statsManage.SaveToFile();
    }
    public void DamageTier2()
    {
        damageTiers[1] = true;
        playerScript.damageTree[1] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[1].image.color = new Color32(255, 102, 102, 255);
        damageTree[1].enabled = false;
        damageTree[2].enabled = true;
        statsManage.SaveToFile();
    }
    public void DamageTier3()
    {
        damageTiers[2] = true;
        playerScript.damageTree[2] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[2].image.color = new Color32(255, 102, 102, 255);
        damageTree[2].enabled = false;
        damageTree[3].enabled = true;
        statsManage.SaveToFile();
    }
    public void DamageTier4()
    {
        damageTiers[3] = true;
        playerScript.damageTree[3] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[3].image.color = new Color32(255, 102, 102, 255);
        damageTree[3].enabled = false;
        damageTree[4].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// After five tiers at damageUp 3, baseDamage has risen by 15.
    /// </summary>
    public void DamageTier5()
    {
        damageTiers[4] = true;
        playerScript.damageTree[4] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[4].image.color = new Color32(255, 102, 102, 255);
        damageTree[4].enabled = false;
        damageTree[5].enabled = true;
        statsManage.SaveToFile();
    }
    public void DamageTier6()
    {
        damageTiers[5] = true;
        playerScript.damageTree[5] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[5].image.color = new Color32(255, 102, 102, 255);
        damageTree[5].enabled = false;
        damageTree[6].enabled = true;
        statsManage.SaveToFile();
    }
    public void DamageTier7()
    {
        damageTiers[6] = true;
        playerScript.damageTree[6] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[6].image.color = new Color32(255, 102, 102, 255);
        damageTree[6].enabled = false;
        damageTree[7].enabled = true;
        statsManage.SaveToFile();
    }
    public void DamageTier8()
    {
        damageTiers[7] = true;
        playerScript.damageTree[7] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[7].image.color = new Color32(255, 102, 102, 255);
        damageTree[7].enabled = false;
        damageTree[8].enabled = true;
        statsManage.SaveToFile();
    }
    public void DamageTier9()
    {
        damageTiers[8] = true;
        playerScript.damageTree[8] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[8].image.color = new Color32(255, 102, 102, 255);
        damageTree[8].enabled = false;
        damageTree[9].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// The last damage tier enables nothing after it.
    /// </summary>
    public void DamageTier10()
    {
        damageTiers[9] = true;
        playerScript.damageTree[9] = true;
        playerScript.baseDamage = playerScript.baseDamage + damageUp;
        damageTree[9].image.color = new Color32(255, 102, 102, 255);
        damageTree[9].enabled = false;
        statsManage.SaveToFile();
    }


    /// <summary>
    /// Crit chance tiers set both flags, multiply the stat, recolour the button, enable the next
    /// one and save.
    /// </summary>
    public void CritChanceTier1()
    {
        critChanceTier[0] = true;
        playerScript.cCritTree[0] = true;
        // The factor compounds. With cCritUp 1.2 and 0.05, ten tiers give about 0.31, and a larger
        // factor can push the value past 1.
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[0].image.color = new Color32(255, 102, 102, 255);
        // Unlocks tier 2. Update then pulses it while critChanceTier[1] is false.
        critChanceTree[1].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritChanceTier2()
    {
        critChanceTier[1] = true;
        playerScript.cCritTree[1] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[1].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[2].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritChanceTier3()
    {
        critChanceTier[2] = true;
        playerScript.cCritTree[2] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[2].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[3].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritChanceTier4()
    {
        critChanceTier[3] = true;
        playerScript.cCritTree[3] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[3].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[4].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// After five tiers at 1.2, the chance is about 2.49 times its starting value.
    /// </summary>
    public void CritChanceTier5()
    {
        critChanceTier[4] = true;
        playerScript.cCritTree[4] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[4].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[5].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritChanceTier6()
    {
        critChanceTier[5] = true;
        playerScript.cCritTree[5] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[5].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[6].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritChanceTier7()
    {
        critChanceTier[6] = true;
        playerScript.cCritTree[6] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[6].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[7].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritChanceTier8()
    {
        critChanceTier[7] = true;
        playerScript.cCritTree[7] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[7].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[8].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritChanceTier9()
    {
        critChanceTier[8] = true;
        playerScript.cCritTree[8] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[8].image.color = new Color32(255, 102, 102, 255);
        critChanceTree[9].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// The last crit chance tier enables nothing after it.
    /// </summary>
    public void CritChanceTier10()
    {
        critChanceTier[9] = true;
        playerScript.cCritTree[9] = true;
        playerScript.baseCriticalChance = playerScript.baseCriticalChance * cCritUp;
        critChanceTree[9].image.color = new Color32(255, 102, 102, 255);
        statsManage.SaveToFile();
    }


    /// <summary>
    /// Crit damage tiers have the same shape as the crit chance tiers, but work on
    /// baseCriticalDamage.
    /// </summary>
    public void CritDamageTier1()
    {
        critDamageTier[0] = true;
        playerScript.dCritTree[0] = true;
        // The factor compounds. With dCritUp 1.1 and 1.5, tier 1 gives 1.65 and tier 2 gives
        // 1.815.
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[0].image.color = new Color32(255, 102, 102, 255);
        // Unlocks tier 2. Update pulses it until the player's dCritTree[1] becomes true.
        critDamageTree[1].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritDamageTier2()
    {
        critDamageTier[1] = true;
        playerScript.dCritTree[1] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[1].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[2].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritDamageTier3()
    {
        critDamageTier[2] = true;
        playerScript.dCritTree[2] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[2].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[3].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritDamageTier4()
    {
        critDamageTier[3] = true;
        playerScript.dCritTree[3] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[3].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[4].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// After five tiers at 1.1, the value is about 1.61 times its starting value.
    /// </summary>
    public void CritDamageTier5()
    {
        critDamageTier[4] = true;
        playerScript.dCritTree[4] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[4].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[5].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritDamageTier6()
    {
        critDamageTier[5] = true;
        playerScript.dCritTree[5] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[5].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[6].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritDamageTier7()
    {
        critDamageTier[6] = true;
        playerScript.dCritTree[6] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[6].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[7].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritDamageTier8()
    {
        critDamageTier[7] = true;
        playerScript.dCritTree[7] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[7].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[8].enabled = true;
        statsManage.SaveToFile();
    }
    public void CritDamageTier9()
    {
        critDamageTier[8] = true;
        playerScript.dCritTree[8] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[8].image.color = new Color32(255, 102, 102, 255);
        critDamageTree[9].enabled = true;
        statsManage.SaveToFile();
    }
    /// <summary>
    /// The last crit damage tier enables nothing after it. With dCritUp 1.1, all ten tiers scale
    /// the starting value by about 2.59.
    /// </summary>
    public void CritDamageTier10()
    {
        critDamageTier[9] = true;
        playerScript.dCritTree[9] = true;
        playerScript.baseCriticalDamage = playerScript.baseCriticalDamage * dCritUp;
        critDamageTree[9].image.color = new Color32(255, 102, 102, 255);
        // Saves after the last multiplication, as every other tier method does.
        statsManage.SaveToFile();
    }
}
