/*
 * Runs the mystery box sequence after a purchase event: rolling, then a swap prompt, then
 * repositioning, then idle. Each stage waits for a duration from SOBoxData before starting the
 * next coroutine. IsActive reports true from the purchase until the idle state or a scene reload
 * resets it, and both of those paths set the box data back to Idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateManager : MonoBehaviour
{
    public MysteryBoxData SOBoxData;
    public PlayerPerksData SOPlayerPerks;
    private bool isActive = false;
    private void Start()
    {
        isActive = false;
        // Subscribes in Start, after GameEvents has set its static instance in Awake.
        GameEvents.current.OnBuyMysteryBox += BeginSequence;
        GameEvents.current.OnReloadScene += ForceReset;
    }

    public void BeginSequence()
    {
        isActive = true;
        StartCoroutine(RollState());

    }

    public void ForceReset()
    {
        // Stopping every coroutine here ends whichever stage is waiting.
        StopAllCoroutines();
        isActive = false;
        SOBoxData.SetState(MysteryBoxData.States.Idle);
    }

    private void IdleState()
    {
        StopAllCoroutines();
        isActive = false;
        SOBoxData.SetState(MysteryBoxData.States.Idle);
    }


    IEnumerator RollState()
    {
        SOBoxData.SetState(MysteryBoxData.States.RollingPerk);
        GameEvents.current.DisablePurchaseUI();
        yield return new WaitForSeconds(SOBoxData.TimeToRoll);
        StartCoroutine(PromptState());
        StopCoroutine(RollState());

        yield return null;
    }

    IEnumerator PromptState()
    {
        SOBoxData.SetState(MysteryBoxData.States.PromtSwap);
        // Needs a MysteryBox on this GameObject for the rolled buff name.
        GameEvents.current.DisplayPurchaseUI("Swap " + SOPlayerPerks.CurrentActivePerk.Name + " With " + this.GetComponent<MysteryBox>().GetRolledBuff().Name);
        yield return new WaitForSeconds(SOBoxData.TimeToPromptUI);
        StartCoroutine(RepositionState());
        StopCoroutine(RollState());

        yield return null;
    }

    IEnumerator RepositionState()
    {
        SOBoxData.SetState(MysteryBoxData.States.Repositioning);
        GameEvents.current.DisablePurchaseUI();
        yield return new WaitForSeconds(SOBoxData.TimeToReposition);
        IdleState();
        StopAllCoroutines();
        yield return null;
    }

    public bool IsActive()
    {
        return isActive;
    }
}
