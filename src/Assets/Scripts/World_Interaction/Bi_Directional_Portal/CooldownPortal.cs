/*
 * Portal that teleports the player after a short delay and then puts both ends on a cooldown.
 * Entering an enabled portal starts TeleportBuffer, which waits TeleportDelay and re-checks
 * portalEnabled before calling Teleport. Teleport moves the object to EndLocation, disables both
 * ends, and starts a countdown on each that re-enables its own portal when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CooldownPortal : Portal
{
    [Header("Required Scriptable Object")]
    public CooldownPortalSettings CooldownPortalSettings;
    public TextMesh FloatingCooldownText;
    
    void Start()
    {

    }

    void Update()
    {

    }
    
    IEnumerator TeleportBuffer(float delay, GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        if (portalEnabled)
            Teleport(obj);
        StopCoroutine(TeleportBuffer(delay, obj));
        yield return null;
    }

    IEnumerator StartCountdown(float cooldown, TextMesh text)
    {
        Debug.Log("StartingTextCd");
        if(!text.gameObject.activeSelf)
            text.gameObject.SetActive(true);

        // Counts down in whole seconds: a cooldown of 3 shows 3, 2, 1 and re-enables after about 3
        // seconds, while 2.5 shows 2.5, 1.5, 0.5.
        while(cooldown > 0)
        {
            text.text = "" + cooldown;
            yield return new WaitForSeconds(1);
            cooldown--;
        }

        Enable();

        text.gameObject.SetActive(false);
        StopCoroutine(StartCountdown(cooldown, text));
        yield return null;
    }

    public override void Teleport(GameObject obj)
    {
        obj.transform.position = EndLocation.position;

        // The object at EndLocation must carry a CooldownPortal for the cooldown to be shared.
        CooldownPortal endPortal = EndLocation.GetComponent<CooldownPortal>() ?? throw new System.NullReferenceException("End Location threw null reference attemping to access the end portal script"); // Grab the end portal incase this script is not attached for some reason
        float cooldown = CooldownPortalSettings.PortalCooldown;

        StartCoroutine(StartCountdown(cooldown, FloatingCooldownText));
        // Started on the end portal, so the coroutine runs on that object's component.
        endPortal.StartCoroutine(endPortal.StartCountdown(cooldown, endPortal.FloatingCooldownText));

        Disable();
        endPortal.Disable();
        
    }

    public override void OnTriggerEnter(Collider other)
    {
        if (portalEnabled)
        {
            if (other.CompareTag("Player"))
            {
                Debug.Log("TP");
                StartCoroutine(TeleportBuffer(CooldownPortalSettings.TeleportDelay, other.gameObject));
            }
        }
    }

}
