using UnityEngine;

public class Portal : MonoBehaviour
{
    [SerializeField] protected bool portalEnabled;
    [Header("Portal Start and End")]
    public Transform StartCollider;
    public Transform EndLocation;

    public bool GetPortalState() { return portalEnabled; }

    public void Enable() { portalEnabled = true; }
    public void Disable() { portalEnabled = false; }

    /// <summary>
    /// This is virtual to be overridden by any portal. It should only Judge if  it can Teleport , but only teleport if portalEnabled
    /// </summary>
    public virtual void Teleport(GameObject obj) { }


    /// <summary>
    /// Child Portal Classes Should Call Teleport() within this function
    /// </summary>
    public virtual void OnTriggerEnter(Collider collision) { }

}
