/*
 * Holds a countdown and a group of objects for TimerTrigger. BeginTimer, called each frame, ticks
 * the timer down, shows it and activates the objects. ResetTimer zeroes the timer, hides its text
 * and deactivates the objects again.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TimerManager : MonoBehaviour
{
    public float enemyTimer;
    public TextMeshProUGUI timerText;
    public List<GameObject> objectsToDestroy;
    
    // Start is called before the first frame update
    void Start()
    {
        // The listed objects start inactive and are only toggled here, never destroyed.
        DisableObjects();
        timerText.enabled = false;
    }

    void Update()
    {
        
    }

    public void BeginTimer()
    {
        enemyTimer -= Time.deltaTime;
        timerText.enabled = true;
        timerText.text = enemyTimer.ToString("f0");
        // Reactivates every listed object on every call, not just the first.
        SpawnObjects();
    }

    public void ResetTimer()
    {
        // Zero is the value TimerTrigger checks for, using enemyTimer <= 0.
        enemyTimer = 0;
        timerText.enabled = false;
        DisableObjects();
    }

    public void SpawnObjects()
    {
        foreach(GameObject gamb in objectsToDestroy)
        {
            gamb.SetActive(true);
        }
    }

    public void DisableObjects()
    {
        foreach(GameObject gamb in objectsToDestroy)
        {
            gamb.SetActive(false);
        }
    }
}
