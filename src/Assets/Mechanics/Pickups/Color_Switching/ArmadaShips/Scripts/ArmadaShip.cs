/*
 * Gives an object a health pool that hides it and turns off its collider when it reaches zero,
 * then brings it back at full health on a repeating timer. ApplyDamage lowers the health, and
 * RevertTimer restarts the countdown.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArmadaShip : MonoBehaviour
{
    public float maxHealth;
    private float curHealth;
    public float regenTimer = 15f;
    private float internalRegenTimer;

    private bool dead = false;

    // Start is called before the first frame update
    void Start()
    {
        curHealth = maxHealth;
        internalRegenTimer = regenTimer;
    }

    // Update is called once per frame
    void Update()
    {
        internalRegenTimer -= Time.deltaTime;

        // The countdown runs whether the ship is alive or dead, and Regenerate acts only on a dead
        // ship, so revival comes at the next expiry, up to regenTimer seconds after death.
        if (internalRegenTimer <= 0)
        {
            Regenerate();
            internalRegenTimer = regenTimer;
        }
        
        if (curHealth <= 0)
        {
            Death();
        }
    }

    public void ApplyDamage(float damage)
    {
        curHealth -= damage;
    }

    public void RevertTimer()
    {
        internalRegenTimer = regenTimer;
    }

    public void Death()
    {
        // Update calls Death every frame while curHealth stays at or below zero, and this flag
        // keeps the disabling to a single pass.
        if (dead == false)
        {
            gameObject.GetComponent<Collider>().enabled = false;
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            dead = true;
        }

    }

    public void Regenerate()
    {
        if (dead)
        {
            curHealth = maxHealth;
            gameObject.GetComponent<Collider>().enabled = true;
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            dead = false;
        }
    }

}
