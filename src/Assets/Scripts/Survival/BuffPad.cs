/*
 * A purchasable pad in survival mode that charges the player currency and grants the buff chosen
 * in ThisBuff. TryEnableBuff is the entry point. It checks and spends currency, raises BuyBuff,
 * and applies the buff through EnableBuff. It then greys out the pad through DisableBuffPad,
 * unless the pad is a soft-cap node that can be bought again. Most buffs set a flag on the
 * player's Skills component; stat buffs change Player values and show an icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffPad : IPurchasable
{
    public SurvStatsManager statsManager;
    public UIManager uiManager;

    private SphereCollider buffTriggerCollider;
    private SpriteRenderer spriteRenderer;
    private ParticleSystem particles;

    public Image AttackSpeedimg;
    public Image moreHP;
    public Image moreDam;
    public GameObject overClock;
    public Image VitalStrike;

    /// <summary>
    /// When true, the pad stays usable after purchase so the buff can be bought repeatedly.
    /// </summary>
    public bool SoftCapNode = false;
    public Buff.Buffs ThisBuff;

    // Start is called before the first frame update
    void Start()
    {
        // Child order matters: child 0 must hold the SpriteRenderer and child 1 the SphereCollider
        // trigger.
        buffTriggerCollider = transform.GetChild(1).GetComponent<SphereCollider>();
        spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        particles = GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// The price checked and paid is this pad's CostToBuy, while the buff applied comes from
    /// targetBuffPad.
    /// </summary>
    public void TryEnableBuff(BuffPad targetBuffPad, Player player)
    {
        // Equal currency is enough to buy; when currency is short, nothing changes apart from the
        // log message.
        if(statsManager.GetCurrency() >= CostToBuy)
        {
            statsManager.DecreaseCurrency(statsManager.GetCurrency(), CostToBuy);
            GameEvents.current.BuyBuff();
            EnableBuff(targetBuffPad, player);
            DisableBuffPad(player);
        }
        else
        {
            Debug.Log("Not Enough Money");
        }
        
    }

    void EnableBuff(BuffPad targetBuffPad, Player player)
    {
        Skills skills = player.GetComponent<Skills>();

        // Flag-style buffs only set their Skills flag to true, so buying one again leaves it
        // unchanged.
        switch (targetBuffPad.ThisBuff)
        {
            case Buff.Buffs.Armada:
                {
                    if (!skills.A)
                    {
                        skills.A = true;
                    }
                    break;
                }

            case Buff.Buffs.Afterburner:
                {
                    if (!skills.Ab)
                    {
                        skills.Ab = true;
                    }
                    break;
                }

            case Buff.Buffs.BreakTheMachine:
                {
                    if (!skills.BtM)
                    {
                        skills.BtM = true;
                    }
                    break;
                }

            case Buff.Buffs.ChargingPower:
                {
                    if (!skills.CP)
                    {
                        skills.CP = true;
                    }
                    break;
                }

            case Buff.Buffs.DoomBlades:
                {
                    if (!skills.DB)
                    {
                        skills.DB = true;
                    }
                    break;
                }

            case Buff.Buffs.FervorOfBattle:
                {
                    if (!skills.FoB)
                    {
                        skills.FoB = true;
                    }
                    break;
                }

            case Buff.Buffs.LastChance:
                {
                    if (!skills.LC)
                    {
                        skills.LC = true;
                    }
                    break;
                }

            case Buff.Buffs.PhaserLaser:
                {
                    if (!skills.PL)
                    {
                        skills.PL = true;
                    }
                    break;
                }

            case Buff.Buffs.VitalStrikes:
                {
                    if (!skills.VS)
                    {
                        skills.VS = true;
                    }
                    // The icon is enabled on every purchase, even when the flag was already set.
                    VitalStrike.enabled = true;
                    break;
                }

            case Buff.Buffs.WaveDash:
                {
                    if (!skills.WD)
                    {
                        skills.WD = true;
                    }
                    break;
                }

            case Buff.Buffs.TripleBarrage:
                {
                    if (!skills.TB)
                    {
                        skills.TB = true;
                    }
                    break;
                }

            case Buff.Buffs.Overclock:
                {
                    if (!skills.O)
                    {
                        skills.O = true;
                    }
                    overClock.SetActive(true); 
                    break;
                }

            case Buff.Buffs.LashingBlitz:
                {
                    if (!skills.LB)
                    {
                        skills.LB = true;
                    }
                    break;
                }

            case Buff.Buffs.HeightenedDefenses:
                {
                    if (!skills.HD)
                    {
                        skills.HD = true;
                    }
                    break;
                }

            case Buff.Buffs.IncreasedDamage:
                {
                    // This multiplies, so purchases compound: a base of 10 becomes 12.5, then
                    // 15.625.
                    player.baseDamage = player.baseDamage * 1.25f;
                    moreDam.enabled = true;

                    break;
                }

            case Buff.Buffs.IncreaseAttackSpeed:
                {
                    // Lowers the stored attack rate by 15%, for example 1.0 to 0.85 and then
                    // 0.7225. It also raises this pad's price by the soft-cap multiplier, floored:
                    // 100 at 1.5 becomes 150.
                    player.baseAttackRate = player.baseAttackRate * 0.85f;
                    CostToBuy = Mathf.Floor(CostToBuy * GetComponent<AttSpeedSoftCap>().CostMultiplier);
                    AttackSpeedimg.enabled = true;
                    GetComponent<AttSpeedSoftCap>().ScaleBuff();

                    // Closes the prompt here as well, because DisableBuffPad skips that step when
                    // SoftCapNode is true.
                    uiManager.DisableUI();

                    break;
                }

            case Buff.Buffs.IncreaseHealth:
                {
                    player.maxHealth += 50;
                    // Heals to the new maximum only if the player was at or above the old maximum:
                    // 100/100 becomes 150/150, but 80/100 becomes 80/150.
                    if (player.currentHealth >= player.maxHealth - 50)
                        player.currentHealth = player.maxHealth;

                    moreHP.enabled = true;
                    break;
                }

            case Buff.Buffs.HullMending:
                {
                    if (!skills.HM)
                    {
                        skills.HM = true;
                    }
                    break;
                }

            // ChainReaction and IncreaseArmor are accepted but change nothing.
            case Buff.Buffs.ChainReaction:
                {
                    break;
                }

            case Buff.Buffs.IncreaseArmor:
                {
                    break;
                }

            default:
                {
                    // Any enum value without a case lands here and only logs an error.
                    Debug.LogError("Buffpad buff not in switch statement");
                    break;
                }
        }
    }

    /// <summary>
    /// Turns the pad off by disabling its trigger collider, clearing the player's pad reference and
    /// in-pad flag, stopping particles and fading the sprite to half alpha.
    /// </summary>
    void DisableBuffPad(Player player)
    {
        if(!SoftCapNode)
        {
            uiManager.DisableUI();
            buffTriggerCollider.enabled = false;
            player.targetBuffPad = null;
            player.inSurvBuffPad = false;
            particles.Stop();
            spriteRenderer.color = new Color(1, 1, 1, 0.5f);
        }
    }
}
