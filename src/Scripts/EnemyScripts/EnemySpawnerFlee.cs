/*
 * While the player stays inside this trigger and the parent spawner's fleeBool is set, calls its
 * Flee every physics step.
 */
using UnityEngine;

public class EnemySpawnerFlee : MonoBehaviour
{
    [Header("Designer Changeable")]
    EnemySpawner mainScript;

    void Start()
    {
        mainScript = GetComponentInParent<EnemySpawner>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (mainScript.fleeBool && other.gameObject.CompareTag("Player"))
        {
            mainScript.Flee();
        }
    }
}
