using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BaseMobDeath : MonoBehaviour
{
    //mainscript, bulletscript, player, skills, sonic rift
    private BaseMobScript baseScript;
    private Shoot bulletScript;
    private Player playerScript;
    private Skills skillsScript;
    private SonicRifts riftScript;

	private bool inBurner;
	private bool capsuleBtM; //BtM as it was when the node entered the time capsule, so leaving undoes that slow
    private float burnerTimer = 0.1f;

    

    //access to basemobscript, player, skills
    void Start()
    {
        baseScript = GetComponentInParent<BaseMobScript>();
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        playerScript = playerObject.GetComponent<Player>();
        skillsScript = playerObject.GetComponent<Skills>();
    }


    //damage node over time while inside afterburner
    void Update()
    {
		if(inBurner)
		{
			if(GameManager.instance.survival)
			{
				burnerTimer -= Time.deltaTime;
				if(burnerTimer <= 0){
					baseScript.ApplyDamage(1f + playerScript.damage * 0.1f);
					burnerTimer = 0.1f;
				}
			}
			else
			{
				burnerTimer -= Time.deltaTime;
				if(burnerTimer <= 0){
					baseScript.ApplyDamage((4f + playerScript.damage * 0.1f) / 10f);
					burnerTimer = 0.1f;
				}
			}
		}
        
    }
    /*
    if other == player
        if node damages on collision
            apply collision damage to player
        if node dies on collision
            call mobscript death
    if other == player bullet
        if skills script LS true
            ignore collision between bullet and node
            if survival, send enemy hit event
            damage = bullet damage, plus chain stack bonus if chain reaction applies
            apply skill effects (GR heal, AA, HS, AU, O, LB, Co armor, PUtV, CR)
            reduce bullet damage to a fifth
            spawn sparks
        else
            same as above, Co adds 5 shield, PUtV uses a tenth of the damage
            spawn sparks, destroy bullet
    if other == sonic rift, take pulse damage
    if other == armada ship, damage the ship with collision damage
    if other == doom blade, take blade damage and start doom blade movement
    if other == afterburner, start burning
    if other == lashing blitz, phaser laser, trip mine explosion or reactor retaliation, take damage
    if other == trip mine, make it explode
    if other == time capsule, slow down
    */
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Player"))
        {


        if (baseScript.damageOnCollision)
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(baseScript.collisionDamage);
        }

        if (baseScript.dieOnCollision)
        {
            baseScript.Death();
        }

        }

        if (other.gameObject.CompareTag("PlayerBullet"))
        {

		if (skillsScript.LS == true)
        {

			Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), other.gameObject.GetComponent<Collider>());

            if (GameManager.instance.survival)
            {
                GameEvents.current.SurvivalEnemyHit();
            }
			bulletScript = other.GetComponent<Shoot>();

            if (skillsScript.CR && skillsScript.ChainReactCheck(this.gameObject))
            {
                baseScript.ApplyDamage(bulletScript.bulletDamage + (bulletScript.bulletDamage * (skillsScript.chainStacks * 0.15f)));
            }
            else
            {
                baseScript.ApplyDamage(bulletScript.bulletDamage);
            }

            if (skillsScript.healAttack)
            {
                skillsScript.GRHealAttack();
                skillsScript.healAttack = false;
            }

            if (skillsScript.AAattack)
            {
                skillsScript.AAAttack();
                skillsScript.AAattack = false;
            }

            if (skillsScript.HS)
            {
                skillsScript.HSHealAttack(bulletScript.bulletDamage);
            }

            if (skillsScript.AU)
            {
                skillsScript.AddStack();
                skillsScript.attackAUCountDown = 5f;
            }

            if (skillsScript.O)
            {
                skillsScript.AddOStack();
                skillsScript.attackOCountDown = 7f;
            }

			if(skillsScript.LB)
			{
				Instantiate(skillsScript.LashingBlitzCollider, transform.position, transform.rotation);
			}

            if (skillsScript.Co)
            {
                skillsScript.CoArmorAttack();
                skillsScript.armorAttack = false;
            }

            if (skillsScript.PUtV)
            {
                Debug.Log("Pump");
                skillsScript.PumpUpTheVolume(this.gameObject, bulletScript.bulletDamage);
            }

            if (skillsScript.CR)
            {
                    skillsScript.ChainReaction(this.gameObject);
            }

            bulletScript.bulletDamage = bulletScript.bulletDamage * 0.2f;
            //spawn sparks at the node
            Instantiate(other.gameObject.GetComponent<Shoot>().sparks, gameObject.transform.position, gameObject.transform.rotation);
        }
        else
        {

            if (GameManager.instance.survival)
            {
                GameEvents.current.SurvivalEnemyHit();
            }
            bulletScript = other.GetComponent<Shoot>();

            if (skillsScript.CR && skillsScript.ChainReactCheck(this.gameObject))
            {
                baseScript.ApplyDamage(bulletScript.bulletDamage + (bulletScript.bulletDamage * (skillsScript.chainStacks * 0.15f)));
            }
            else
            {
                baseScript.ApplyDamage(bulletScript.bulletDamage);
            }

            if (skillsScript.healAttack)
            {
                skillsScript.GRHealAttack();
                skillsScript.healAttack = false;
            }

            if (skillsScript.AAattack)
            {
                skillsScript.AAAttack();
                skillsScript.AAattack = false;
            }

            if (skillsScript.HS)
            {
                skillsScript.HSHealAttack(bulletScript.bulletDamage);
            }

            if (skillsScript.AU)
            {
                skillsScript.AddStack();
                skillsScript.attackAUCountDown = 5f;
            }

            if (skillsScript.O)
            {
                skillsScript.AddOStack();
                skillsScript.attackOCountDown = 7f;
            }

			if(skillsScript.LB)
			{
				Instantiate(skillsScript.LashingBlitzCollider, transform.position, transform.rotation);
			}

            if (skillsScript.Co)
            {
                playerScript.shield += 5;
            }

            if (skillsScript.PUtV)
            {
                Debug.Log("Pump");
                skillsScript.PumpUpTheVolume(this.gameObject, bulletScript.bulletDamage / 10);
            }

            if (skillsScript.CR)
            {
                    skillsScript.ChainReaction(this.gameObject);
            }

            //spawn sparks at the node
            Instantiate(other.gameObject.GetComponent<Shoot>().sparks, gameObject.transform.position, gameObject.transform.rotation);
            Destroy(other.gameObject);
        }
    }

	if(other.gameObject.CompareTag("SonicRifts"))
	{
		riftScript = other.GetComponent<SonicRifts>();
		baseScript.ApplyDamage(riftScript.pulseDamage);
	}

	if(other.gameObject.CompareTag("Armada"))
	{
		other.GetComponent<ArmadaShip>().ApplyDamage(baseScript.collisionDamage);
	}

    if(other.gameObject.CompareTag("DoomBlade"))
    {
        DoomBlades doomBlade = other.GetComponent<DoomBlades>();
        baseScript.ApplyDamage(doomBlade.damage);
        skillsScript.DBMovement = true;
        skillsScript.DBCountDownTimer = 0.75f;

    }

	if(other.gameObject.CompareTag("Afterburner"))
	{
		inBurner = true;
		burnerTimer = 0.1f;

	}

	if(other.gameObject.CompareTag("LashingBlitz"))
	{
		baseScript.ApplyDamage(playerScript.damage*0.75f);
	}

	if(other.gameObject.CompareTag("PhaserLaser"))
	{
		if(GameManager.instance.survival)
		{
			if(!skillsScript.BtM)
			{
				baseScript.ApplyDamage(100f);
			}
			else if (skillsScript.BtM)
			{
				baseScript.ApplyDamage(200f);
			}
		}
		else
		{
			if(!skillsScript.BtM)
			{
				baseScript.ApplyDamage(50f);
			}
			else if (skillsScript.BtM)
			{
				baseScript.ApplyDamage(100f);
			}
		}
	}

	if(other.gameObject.CompareTag("TripMine"))
	{
		other.gameObject.GetComponent<TripMine>().SpawnExplosion();
	}

	if(other.gameObject.CompareTag("TripMineExplosion"))
	{
		StartCoroutine("TripMineDmg");
	}

	if(other.gameObject.CompareTag("TimeCapsule"))
	{
		capsuleBtM = skillsScript.BtM;
		if(!skillsScript.BtM)
		{
		// set movespeed to half
		baseScript.moveSpeed = baseScript.moveSpeed * 0.5f;
		}
		else if(skillsScript.BtM)
		{
			baseScript.moveSpeed = baseScript.moveSpeed * 0.25f;
		}

		print("In");
	}

	if(other.gameObject.CompareTag("ReactorRetaliation"))
	{
		baseScript.ApplyDamage(10f+playerScript.damage*0.1f);
	}

    }

	private void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag("Afterburner"))
		{
			inBurner = false;
			burnerTimer = 0.1f;
		}

		if(other.gameObject.CompareTag("TimeCapsule"))
		{
			if(!capsuleBtM)
			{
			baseScript.moveSpeed = baseScript.moveSpeed * 2f;
			}
			else if (capsuleBtM)
			{
				baseScript.moveSpeed = baseScript.moveSpeed * 4f;
			}
		}
	}

    IEnumerator TripMineDmg()
    {
        float temp = (playerScript.damage * 2f + 40f)/4;
        baseScript.ApplyDamage(temp);
        yield return new WaitForSeconds(1.0f);
        baseScript.ApplyDamage(temp);
        yield return new WaitForSeconds(1.0f);
        baseScript.ApplyDamage(temp);
        yield return new WaitForSeconds(1.0f);
        baseScript.ApplyDamage(temp);
    }


}
