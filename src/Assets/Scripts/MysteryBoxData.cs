/*
 * Asset holding how long each mystery-box state lasts, plus the current state, which is reset to
 * Idle each time the asset is enabled.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MysteryBoxData", menuName = "ScriptableObjects/MysteryBoxData")]
public class MysteryBoxData : ScriptableObject
{
    [Header("Length Of Each State")]
    public float TimeToRoll;
    public float TimeToReposition;
    public float TimeToPromptUI;

    public enum States
    {
        /// <summary>
        /// Repositioning is pinned to 4, so the value 3 lies unused after PromtSwap (2).
        /// </summary>
        Idle, RollingPerk, PromtSwap, Repositioning = 4
    }

    States State;

    public States GetCurrentState() { return State; }

    public void SetState(States _state) { State = _state; }

    private void OnEnable() { State = States.Idle; }

}
