/*
 * Trigger area on a mob that sets the parent BaseMobScript's playerInPushArea flag while a
 * Player-tagged collider is inside it and clears it when that collider leaves.
 */
using UnityEngine;

public class BoomBoxShoot : MonoBehaviour
{
    BaseMobScript mobScript;

    private void Start()
    {
        mobScript = GetComponentInParent<BaseMobScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            mobScript.playerInPushArea = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            mobScript.playerInPushArea = false;
        }
    }
}
