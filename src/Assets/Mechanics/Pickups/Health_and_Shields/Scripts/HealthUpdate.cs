/*
 * Draws the player's health and shield as bars split into 25-point sections, reading current
 * health, shield and max health from the Player on the same object every frame. Each bar keeps its
 * Image elements in an active list and a pool list, and moves images between them until the active
 * count matches a section count. The segment and grey segment lists follow the max-health section
 * count, the filled bars follow the current values, and only the top filled image shows a partial
 * fill.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using TMPro;

public class HealthUpdate : MonoBehaviour
{
    [Header("Health Attributes")]
    public float health;
    public float maxhealth;
    public float numOfSections;
    public Sprite fullHealthBar;
    public List<Image> healthBar;
    /// <summary>
    /// Images taken off this list go to the end of inactiveHealthSegments and come back from that
    /// end, so the pair works as a stack.
    /// </summary>
    public List<Image> activeHealthSegments;
    public List<Image> activeGreyHealthSegments;
    public float numOfMAXHPSections;

    [Header("Shield Attributes")]
    public float shield;
    public float maxshield;
    public float numOfSectionsShield;
    public Sprite fullShieldBar;
    public List<Image> shieldBar;
    public List<Image> activeShieldSegments;
    public List<Image> activeGreyShieldSegments;

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storage, inactiveHealthSegments, inactiveGreyHealthSegments, storageShield, inactiveShieldSegments, inactiveGreyShieldSegments;

    /// <summary>
    /// Shield or health value at the bottom of the top filled section, and the top image's fill is
    /// measured from here.
    /// </summary>
    [HideInInspector]
    public float minShield;
    [HideInInspector]
    public float minhealth;

    private Player PlayerScript;

    // Start is called before the first frame update
    void Start()
    {
        PlayerScript = GetComponent<Player>();
        health = PlayerScript.currentHealth;
        shield = PlayerScript.shield;
        maxhealth = PlayerScript.maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        health = PlayerScript.currentHealth;
        shield = PlayerScript.shield;
        maxhealth = PlayerScript.maxHealth;

        //each section holds 25 points
        numOfSections = 1 + (health - 1) / 25;
        // Flooring gives the section count. Health 60 gives 1 + 59/25 = 3.36, so 3 sections.
        // Health 50 gives 2.96, so 2, which keeps an exact multiple of 25 from opening an empty
        // section. Health 0 gives 0.96, so 0.
        numOfSections = Mathf.Floor(numOfSections);
        numOfMAXHPSections = 1 + (maxhealth - 1) / 25;
        numOfMAXHPSections = Mathf.Floor(numOfMAXHPSections);
        // For health 60 this is 50, the start of the third section.
        minhealth = 25 * (numOfSections - 1);

        if (healthBar.Count != 0)
        {
            // The current top section may be partly filled, so it is set full first, and it shows
            // no stale partial fill if more sections are added above it.
            healthBar[healthBar.Count - 1].fillAmount = 1;
        }

        //health segments
        for (int i = 0; i < activeHealthSegments.Count; i++)
        {
            if (activeHealthSegments.Count > numOfMAXHPSections)
            {
                int last = activeHealthSegments.Count - 1;
                Image segment = activeHealthSegments[last];
                inactiveHealthSegments.Add(segment);
                segment.enabled = false;
                segment.gameObject.SetActive(false);
                activeHealthSegments.RemoveAt(last);
            }
            if (activeHealthSegments.Count < numOfMAXHPSections)
            {
                int last = inactiveHealthSegments.Count - 1;
                Image segment = inactiveHealthSegments[last];
                activeHealthSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeHealthSegments[activeHealthSegments.Count - 1].enabled = true;
                inactiveHealthSegments.RemoveAt(last);
            }
        }

        //grey health segments
        for (int i = 0; i < activeGreyHealthSegments.Count; i++)
        {
            if (activeGreyHealthSegments.Count > numOfMAXHPSections)
            {
                int last = activeGreyHealthSegments.Count - 1;
                Image segment = activeGreyHealthSegments[last];
                inactiveGreyHealthSegments.Add(segment);
                segment.enabled = false;
                segment.gameObject.SetActive(false);
                activeGreyHealthSegments.RemoveAt(last);
            }
            if (activeGreyHealthSegments.Count < numOfMAXHPSections)
            {
                int last = inactiveGreyHealthSegments.Count - 1;
                Image segment = inactiveGreyHealthSegments[last];
                activeGreyHealthSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeGreyHealthSegments[activeGreyHealthSegments.Count - 1].enabled = true;
                inactiveGreyHealthSegments.RemoveAt(last);
            }
        }

        //filled health bar
        for (int i = 0; i < healthBar.Count; i++)
        {
            if (healthBar.Count > numOfSections)
            {
                int last = healthBar.Count - 1;
                storage.Add(healthBar[last]);
                // Images going into storage are emptied so that none keep their old fill.
                healthBar[healthBar.Count - 1].fillAmount = 0;
                healthBar.RemoveAt(healthBar.Count - 1);
            }
            if (healthBar.Count < numOfSections)
            {
                int last = storage.Count - 1;
                healthBar.Add(storage[last]);
                // A restored section set full here is correct for every section below the top, and
                // the top one is corrected after the loop.
                healthBar[healthBar.Count - 1].fillAmount = 1;
                storage.RemoveAt(storage.Count - 1);
            }
        }

        if (healthBar.Count != 0)
        {
            // The top section shows the remainder. Health 60 with minhealth 50 fills 10 / 25 =
            // 0.4, and health 50 with minhealth 25 fills 1.
            healthBar[healthBar.Count - 1].fillAmount = (health - minhealth) / 25;
        }

        // Shield uses the same 25-point split: shield 30 gives 1 + 29/25 = 2.16, so 2 sections,
        // minShield 25, and a top fill of 5 / 25 = 0.2.
        numOfSectionsShield = 1 + (shield - 1) / 25;
        numOfSectionsShield = Mathf.Floor(numOfSectionsShield);
        minShield = 25 * (numOfSectionsShield - 1);

        if (shieldBar.Count != 0)
        {
            shieldBar[shieldBar.Count - 1].fillAmount = 1;
        }

        //shield segments
        for (int i = 0; i < activeShieldSegments.Count; i++)
        {
            // Shield segments are sized by the max-health section count, since no shield maximum
            // is read here, so they match the health segments.
            if (activeShieldSegments.Count > numOfMAXHPSections)
            {
                int last = activeShieldSegments.Count - 1;
                Image segment = activeShieldSegments[last];
                inactiveShieldSegments.Add(segment);
                segment.gameObject.SetActive(false);
                activeShieldSegments[activeShieldSegments.Count - 1].enabled = false;
                activeShieldSegments.RemoveAt(activeShieldSegments.Count - 1);
            }
            if (activeShieldSegments.Count < numOfMAXHPSections)
            {
                int last = inactiveShieldSegments.Count - 1;
                Image segment = inactiveShieldSegments[last];
                activeShieldSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeShieldSegments[activeShieldSegments.Count - 1].enabled = true;
                inactiveShieldSegments.RemoveAt(inactiveShieldSegments.Count - 1);
            }
        }

        //grey shield segments
        for (int i = 0; i < activeGreyShieldSegments.Count; i++)
        {
            if (activeGreyShieldSegments.Count > numOfMAXHPSections)
            {
                int last = activeGreyShieldSegments.Count - 1;
                Image segment = activeGreyShieldSegments[last];
                inactiveGreyShieldSegments.Add(segment);
                segment.gameObject.SetActive(false);
                activeGreyShieldSegments[activeGreyShieldSegments.Count - 1].enabled = false;
                activeGreyShieldSegments.RemoveAt(activeGreyShieldSegments.Count - 1);
            }
            if (activeGreyShieldSegments.Count < numOfMAXHPSections)
            {
                int last = inactiveGreyShieldSegments.Count - 1;
                Image segment = inactiveGreyShieldSegments[last];
                activeGreyShieldSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeGreyShieldSegments[activeGreyShieldSegments.Count - 1].enabled = true;
                inactiveGreyShieldSegments.RemoveAt(inactiveGreyShieldSegments.Count - 1);
            }
        }

        //filled shield bar
        for (int i = 0; i < shieldBar.Count; i++)
        {
            // Same pooling as the filled health bar, using storageShield and the shield section
            // count.
            if (shieldBar.Count > numOfSectionsShield)
            {
                int last = shieldBar.Count - 1;
                storageShield.Add(shieldBar[last]);
                shieldBar[shieldBar.Count - 1].fillAmount = 0;
                shieldBar.RemoveAt(shieldBar.Count - 1);
            }
            if (shieldBar.Count < numOfSectionsShield)
            {
                int last = storageShield.Count - 1;
                shieldBar.Add(storageShield[last]);
                shieldBar[shieldBar.Count - 1].fillAmount = 1;
                storageShield.RemoveAt(storageShield.Count - 1);
            }
        }

        if (shieldBar.Count != 0)
        {
            shieldBar[shieldBar.Count - 1].fillAmount = (shield - minShield) / 25;
        }
    }
}
