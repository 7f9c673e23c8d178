/*
 * Drives a boss health bar split into segments of 125 health each, copying health and maximum
 * health from the XManFSM on the same object every frame. Images move between visible lists and
 * hidden pools. One pair of lists is sized by maximum health. healthBar is sized by current
 * health, and its last entry is partly filled to show the remainder. Both bar objects are shown
 * only while health is above zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XManHPManager : MonoBehaviour
{
    [Header("Health Attributes")]
    public float health;
    public float maxhealth;
    public float numOfSections;
    public Sprite fullHealthBar;
    public List<Image> healthBar;
    public List<Image> activeHealthSegments;
    public List<Image> activeGreyHealthSegments;
    public float numOfMAXHPSections;

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storage;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveHealthSegments;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveGreyHealthSegments;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storageShield;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveShieldSegments;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveGreyShieldSegments;

    [HideInInspector]
    public float minShield;
    [HideInInspector]
    public float minhealth;

    public GameObject hpbar;
    public GameObject hpbar2;

    XManFSM XManFSM;

    /// <summary>
    /// Requires an XManFSM on this GameObject. The bars start hidden, and Update shows them once
    /// health is positive.
    /// </summary>
    void Start()
    {
        hpbar.SetActive(false);
        hpbar2.SetActive(false);
        XManFSM = GetComponent<XManFSM>();
        health = XManFSM.currentHealth;
        maxhealth = XManFSM.maxHealth;

    }

    void Update()
    {
        if (health <= 0)
        {
            hpbar.SetActive(false);
            hpbar2.SetActive(false);
        }
        else
        {
            hpbar.SetActive(true);
            hpbar2.SetActive(true);
        }

        // Get Boss HP
        health = XManFSM.currentHealth;
        maxhealth = XManFSM.maxHealth;

        // get bar sections to show
        numOfSections = 1 + (health - 1) / (125);
        numOfSections = Mathf.Floor(numOfSections);

        // get bar section to max show
        numOfMAXHPSections = 1 + (maxhealth - 1) / (125);
        numOfMAXHPSections = Mathf.Floor(numOfMAXHPSections);

        // get minimum health
        minhealth = 125 * (numOfSections - 1);

        if (healthBar.Count != 0)
        {
            // Fill the current top segment before segments are added, so a previously partial
            // segment is not left partial once another sits above it.
            healthBar[healthBar.Count - 1].fillAmount = 1;
        }

        // toggle inactive health segments
        for (int i = 0; i < activeHealthSegments.Count; i++)
        {
            if (activeHealthSegments.Count > numOfMAXHPSections)
            {
                int index = activeHealthSegments.Count - 1;
                inactiveHealthSegments.Add(activeHealthSegments[index]);
                activeHealthSegments[index].enabled = false;
                activeHealthSegments[index].gameObject.SetActive(false);
                activeHealthSegments.RemoveAt(index);
            }
            if (activeHealthSegments.Count < numOfMAXHPSections)
            {
                int index = inactiveHealthSegments.Count - 1;
                activeHealthSegments.Add(inactiveHealthSegments[index]);
                inactiveHealthSegments[index].gameObject.SetActive(true);
                activeHealthSegments[activeHealthSegments.Count - 1].enabled = true;
                inactiveHealthSegments.RemoveAt(index);
            }
        }

        // toggle inactive grey health segments
        for (int i = 0; i < activeGreyHealthSegments.Count; i++)
        {
            if (activeGreyHealthSegments.Count > numOfMAXHPSections)
            {
                int index = activeGreyHealthSegments.Count - 1;
                inactiveGreyHealthSegments.Add(activeGreyHealthSegments[index]);
                activeGreyHealthSegments[index].enabled = false;
                activeGreyHealthSegments[index].gameObject.SetActive(false);
                activeGreyHealthSegments.RemoveAt(index);
            }
            if (activeGreyHealthSegments.Count < numOfMAXHPSections)
            {
                int index = inactiveGreyHealthSegments.Count - 1;
                activeGreyHealthSegments.Add(inactiveGreyHealthSegments[index]);
                inactiveGreyHealthSegments[index].gameObject.SetActive(true);
                activeGreyHealthSegments[activeGreyHealthSegments.Count - 1].enabled = true;
                inactiveGreyHealthSegments.RemoveAt(index);
            }
        }

        // get active health segments
        for (int i = 0; i < healthBar.Count; i++)
        {
            if (healthBar.Count > numOfSections)
            {
                int SIndex = healthBar.Count - 1;
                storage.Add(healthBar[SIndex]);
                // A segment returned to storage is emptied. One taken back starts full, and only
                // the last one is trimmed after the loop.
                healthBar[healthBar.Count - 1].fillAmount = 0;
                healthBar.RemoveAt(healthBar.Count - 1);
            }
            if (healthBar.Count < numOfSections)
            {
                int BIndex = storage.Count - 1;
                healthBar.Add(storage[BIndex]);
                healthBar[healthBar.Count - 1].fillAmount = 1;
                storage.RemoveAt(storage.Count - 1);
            }
        }

        if (healthBar.Count != 0)
        {
            // The top segment shows the remainder: (300 - 250) / 125 = 0.4.
            healthBar[healthBar.Count - 1].fillAmount = (health - minhealth) / (125);
        }

    }
}
