/*
 * Every checkTimer seconds it drops destroyed enemies from the list, and it destroys itself once
 * none remain. An empty list opens the gate at the first check.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyGate : MonoBehaviour
{
    public float checkTimer = 1f;
    private float internalCheckTimer;
    public List<GameObject> enemies;

    void Start()
    {
        internalCheckTimer = checkTimer;
        
    }

    void Update()
    {
        internalCheckTimer -= Time.deltaTime;
        if (internalCheckTimer <= 0)
        {
            // Walking backwards lets removals happen without skipping the next element; destroyed
            // Unity objects compare equal to null.
            for (int i = enemies.Count - 1; i >= 0; i--)
            {
                if (enemies[i] == null)
                {
                    enemies.Remove(enemies[i]);
                }
            }
            if (enemies.Count == 0)
            {
                Destroy(gameObject);
            }
            internalCheckTimer = checkTimer;
        }
    }
}
