/*
 * Turns the parent's EnemySpawner component on while a Player-tagged collider is inside this
 * trigger, and off when it leaves, so the spawner runs only with the player nearby.
 */
using UnityEngine;

public class SpawnerAggroRange : MonoBehaviour
{
    GameObject parentObj;

    void Start()
    {
        // Cached once in Start, so this object must have a parent that carries an EnemySpawner.
        parentObj = transform.parent.gameObject;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(!parentObj.GetComponent<EnemySpawner>().enabled)
            {
                parentObj.GetComponent<EnemySpawner>().enabled = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (parentObj.GetComponent<EnemySpawner>().enabled)
            {
                parentObj.GetComponent<EnemySpawner>().enabled = false; //the spawner's script, not its object, which holds this trigger
            }
        }
    }
}
