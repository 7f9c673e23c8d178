/*
 * Turns trigger contacts on a pathing mob into damage and side effects on the parent
 * PathingMobScript. Start caches that script and the Player and Skills components of the
 * Player-tagged object, and OnTriggerEnter then branches on the other collider's tag: contact with
 * the player, player bullets with their skill effects, and damage from player abilities. Two
 * states last across triggers: inBurner drives a damage tick in Update until OnTriggerExit clears
 * it, and capsuleBtM remembers which slow a time capsule applied so that leaving undoes the same
 * factor. Trip mine explosions deal their damage over time in a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PathingMobDeath : MonoBehaviour
{
    PathingMobScript baseScript;
    Shoot bulletScript;
    Player playerScript;
    Skills skillsScript;
    SonicRifts riftScript;

    //bools
    bool inBurner = false;
    bool capsuleBtM = false; //BtM as it was when the node entered the time capsule, so leaving undoes that slow

    //floats
    float burnerTimer = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a PathingMobScript on this object or a parent, because all damage to the mob goes
        // through its ApplyDamage.
        baseScript = GetComponentInParent<PathingMobScript>();

      // Assumes a Player-tagged object exists at Start, since the bullet, burner and ability
      // branches read playerScript and skillsScript.
      GameObject PlayerGO = GameObject.FindGameObjectWithTag("Player");
        playerScript = PlayerGO.GetComponent<Player>();
        skillsScript = PlayerGO.GetComponent<Skills>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inBurner)
        {
            // In survival each 0.1 s tick deals 1 + 10% of player damage, so with damage 20 that
            // is 3 per tick, about 30 per second before armour.
            if (GameManager.instance.survival)
            {
                burnerTimer -= Time.deltaTime;

                if (burnerTimer <= 0)
                {
                    baseScript.ApplyDamage(1 + playerScript.damage * 0.1f);
                    // The timer restarts from 0.1 however far below zero it went, so there is at
                    // most one tick per frame.
                    burnerTimer = 0.1f;
                }
            }
            else
            {
                burnerTimer -= Time.deltaTime;

                if (burnerTimer <= 0)
                {
                    // Outside survival, damage 20 gives (4 + 2) / 10 = 0.6 per tick, about 6 per
                    // second.
                    baseScript.ApplyDamage((4 + playerScript.damage * 0.1f) / 10);
                    burnerTimer = 0.1f;
                }
            }
        }
    }


    private void OnTriggerEnter(Collider other) 
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The two flags are separate, so a mob can damage the player, die, or both on one
            // contact.
            if (baseScript.damageOnCollision == true)
            {
                playerScript = other.GetComponent<Player>();
                playerScript.ApplyDamage(baseScript.collisionDamage);
            }

            if (baseScript.dieOnCollision == true)
            {
                baseScript.Death();
            }
        }

        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            // With LS the bullet is not destroyed: contact between it and this mob's collider is
            // ignored from now on, and it flies on with reduced damage.
            if(skillsScript.LS == true)
            {
                Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), other.gameObject.GetComponent<Collider>());
              if (GameManager.instance.survival)
              {
                  GameEvents.current.SurvivalEnemyHit();
              }

                bulletScript = other.GetComponent<Shoot>();

                // ChainReactCheck runs before this hit's ChainReaction call further down. For
                // example, 40 damage with 3 chain stacks gives 40 + 40 × 0.45 = 58.
                if(skillsScript.CR == true && skillsScript.ChainReactCheck(gameObject) == true)
                {
                    baseScript.ApplyDamage(bulletScript.bulletDamage + (bulletScript.bulletDamage * (skillsScript.chainStacks * 0.15f)));
                }
                else
                {
                    // ApplyDamage only lowers health; PathingMobScript's Update calls Death once
                    // health reaches zero or below.
                    baseScript.ApplyDamage(bulletScript.bulletDamage);
                }

                // healAttack and AAattack are one-shot flags, used up by the first bullet hit that
                // finds them set.
                if (skillsScript.healAttack == true)
                {
                    skillsScript.GRHealAttack();
                    skillsScript.healAttack = false;
                }

                if (skillsScript.AAattack == true)
                {
                    skillsScript.AAAttack();
                    skillsScript.AAattack = false;
                }

                if (skillsScript.HS == true)
                {
                    // Gets the bullet's full damage, because the reduction for piercing happens
                    // only after every effect has run.
                    skillsScript.HSHealAttack(bulletScript.bulletDamage);
                }

                if (skillsScript.AU == true)
                {
                    skillsScript.AddStack();
                    // Every hit adds a stack and restarts the countdown, at 5 s here and 7 s for
                    // O.
                    skillsScript.attackAUCountDown = 5;
                }

                if (skillsScript.O == true)
                {
                    skillsScript.AddOStack();
                    skillsScript.attackOCountDown = 7;
                }

                if (skillsScript.LB == true)
                {
                    Instantiate(skillsScript.LashingBlitzCollider, transform.position, transform.rotation);
                }

                if (skillsScript.Co == true)
                {
                    // Each hit adds 5 shield with no cap in this code.
                    playerScript.shield += 5;
                }

                if (skillsScript.CR == true)
                {
                    skillsScript.ChainReaction(gameObject);
                }

                // Must stay after every read of bulletDamage in this hit, so that only the next
                // mob the bullet reaches gets 20%; 50 drops to 10.
                bulletScript.bulletDamage = bulletScript.bulletDamage * 0.2f;

                Instantiate(other.gameObject.GetComponent<Shoot>().sparks, gameObject.transform.position, gameObject.transform.rotation);

            }
            else
            {
                if (GameManager.instance.survival)
                {
                    GameEvents.current.SurvivalEnemyHit();
                }

                // This path matches the LS path except that the bullet keeps its damage and is
                // destroyed after the hit.
                bulletScript = other.GetComponent<Shoot>();

                if (skillsScript.CR == true && skillsScript.ChainReactCheck(gameObject) == true)
                {
                    baseScript.ApplyDamage(bulletScript.bulletDamage + (bulletScript.bulletDamage * (skillsScript.chainStacks * 0.15f)));
                }
                else
                {
                    baseScript.ApplyDamage(bulletScript.bulletDamage);
                }


                if (skillsScript.healAttack == true)
                {
                    skillsScript.GRHealAttack();
                    skillsScript.healAttack = false;
                }

                if (skillsScript.AAattack == true)
                {
                    skillsScript.AAAttack();
                    skillsScript.AAattack = false;
                }

                if (skillsScript.HS == true)
                {
                    skillsScript.HSHealAttack(bulletScript.bulletDamage);
                }

                if (skillsScript.AU == true)
                {
                    skillsScript.AddStack();
                    skillsScript.attackAUCountDown = 5;
                }

                if (skillsScript.O == true)
                {
                    skillsScript.AddOStack();
                    skillsScript.attackOCountDown = 7;
                }

                if (skillsScript.LB == true)
                {
                    Instantiate(skillsScript.LashingBlitzCollider, transform.position, transform.rotation);
                }

                if (skillsScript.Co == true)
                {
                    playerScript.shield += 5;
                }

                if (skillsScript.CR == true)
                {
                    skillsScript.ChainReaction(gameObject);
                }


                Instantiate(other.gameObject.GetComponent<Shoot>().sparks, gameObject.transform.position, gameObject.transform.rotation);
                // Sparks are read from the bullet before this line, which is why the destroy comes
                // last.
                Destroy(other.gameObject);
            }
        }

        if (other.gameObject.CompareTag("SonicRifts"))
        {
            // Each entry deals the rift's pulseDamage once; staying inside does no more damage.
            riftScript = other.GetComponent<SonicRifts>();

            baseScript.ApplyDamage(riftScript.pulseDamage);
        }

        if (other.gameObject.CompareTag("Armada"))
        {
            // Armada ships take this mob's collisionDamage, and the mob takes nothing back.
            other.GetComponent<ArmadaShip>().ApplyDamage(baseScript.collisionDamage);
        }

        if (other.gameObject.CompareTag("DoomBlade"))
        {
            DoomBlades doomBladeScript = other.GetComponent<DoomBlades>();
            baseScript.ApplyDamage(doomBladeScript.damage);
            // Each blade hit restarts the player's DoomBlade movement window at 0.75 s.
            skillsScript.DBMovement = true;
            skillsScript.DBCountDownTimer = 0.75f;
        }

        if (other.gameObject.CompareTag("Afterburner"))
        {
            inBurner = true;
            // The first burner tick lands 0.1 s after entry, not at once.
            burnerTimer = 0.1f;
        }

        if (other.gameObject.CompareTag("LashingBlitz"))
        {
            // Deals 75% of player damage, so 20 gives 15 before armour.
            baseScript.ApplyDamage(playerScript.damage * 0.75f);
        }

        if (other.gameObject.CompareTag("PhaserLaser"))
        {
          // BtM doubles the laser hit: 100 or 200 in survival, 50 or 100 otherwise.
          if (GameManager.instance.survival)
          {
            if (!skillsScript.BtM)
            {
              baseScript.ApplyDamage(100);
            }
            else if (skillsScript.BtM)
            {
              baseScript.ApplyDamage(200);
            }
          }
          else
          {
            if (!skillsScript.BtM)
            {
              baseScript.ApplyDamage(50);
            }
            else if (skillsScript.BtM)
            {
              baseScript.ApplyDamage(100);
            }
          }
        }

        if (other.gameObject.CompareTag("TripMine"))
        {
            // A mob touching a trip mine sets it off through that mine's own SpawnExplosion.
            other.gameObject.GetComponent<TripMine>().SpawnExplosion();
        }

        if (other.gameObject.CompareTag("TripMineExplosion"))
        {
            // Started by name, so the string has to match the coroutine's method name.
            StartCoroutine("TripMineDmg");
        }

        if (other.gameObject.CompareTag("TimeCapsule"))
        {
            // The BtM state is saved at entry because it may change before the mob leaves, and the
            // exit has to reverse the same factor.
            capsuleBtM = skillsScript.BtM;
            if (!skillsScript.BtM)
            {
                // A speed of 8 becomes 4, or 2 under BtM; the agent only sees the change where
                // PathingMobScript copies moveSpeed into agent.speed.
                baseScript.moveSpeed = baseScript.moveSpeed * 0.5f;
            }
            else if (skillsScript.BtM)
            {
                baseScript.moveSpeed = baseScript.moveSpeed * 0.25f;
            }

            Debug.Log("In");
        }

        if (other.gameObject.CompareTag("ReactorRetaliation"))
        {
            baseScript.ApplyDamage(10 + playerScript.damage * 0.1f);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Afterburner"))
        {
            inBurner = false;
            burnerTimer = 0.1f;
        }

        if (other.gameObject.CompareTag("TimeCapsule"))
        {
            // Multiplies back by the factor saved at entry, so 4 × 2 or 2 × 4 returns to 8.
            if (!capsuleBtM)
            {
                baseScript.moveSpeed = baseScript.moveSpeed * 2;
            }
            else if (capsuleBtM)
            {
                baseScript.moveSpeed = baseScript.moveSpeed * 4;
            }
        }

    }
    IEnumerator TripMineDmg()
    {
        // With player damage 20 each pulse is (40 + 40) / 4 = 20, and four pulses over 3 s give 80
        // before armour.
        float temp = (playerScript.damage * 2 + 40) / 4;

        baseScript.ApplyDamage(temp);
        // The remaining pulses stop if the mob is destroyed first, because the coroutine runs on
        // this component.
        yield return new WaitForSeconds(1);
        baseScript.ApplyDamage(temp);
        yield return new WaitForSeconds(1);
        baseScript.ApplyDamage(temp);
        yield return new WaitForSeconds(1);
        baseScript.ApplyDamage(temp);
    }    
}
