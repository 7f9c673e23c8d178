/*
 * Every checkTimer seconds, drops destroyed enemies from the list; once none remain, it shows the
 * end portal, starts the end dialogue and destroys this object so the ending runs only once. An
 * empty list ends the level at the first check.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndLevelAfterDestroy : MonoBehaviour
{
    public List<GameObject> enemies;
    private float internalCheckTimer;
    public float checkTimer = 1.0f;
    public GameObject endPortal;
    public ConversationData EndPortalDialogue;

    void Start()
    {
        internalCheckTimer = checkTimer;
        endPortal.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        internalCheckTimer -= Time.deltaTime;
        if (internalCheckTimer <= 0)
        {
            // Walks backwards so removing an entry never shifts an unchecked one into the slot
            // just visited; destroyed objects compare equal to null.
            for (int i = enemies.Count - 1; i >= 0; i--)
            {
                if (enemies[i] == null)
                {
                    enemies.Remove(enemies[i]);
                }
            }
            if (enemies.Count == 0) //Once all enemies are destroyed end portal will activate
            {
                endPortal.SetActive(true);
                GameEvents.current.TriggerConvorsation(EndPortalDialogue);
                Destroy(gameObject);
            }
            // Resetting only after a check keeps checks about checkTimer apart, for example about
            // once a second with the default 1.0.
            internalCheckTimer = checkTimer;
        }

    }
}
