/*
 * Activates the first child when the animation event fires, and drops that subscription when the
 * scene reloads.
 */
using UnityEngine;

public class TriggerAnim : MonoBehaviour
{
    void Start()
    {
        GameEvents.current.OnTriggerAnimation += Animate;
        GameEvents.current.OnReloadScene += OnReset;
    }

    void Animate()
    {
        // Requires this object to have at least one child.
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void OnReset()
    {
        GameEvents.current.OnTriggerAnimation -= Animate;
    }
}
