/*
 * When the player enters, it stops or destroys every listed spawner, depending on destroySpawner,
 * then destroys itself so it acts only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class StopSpawnTrigger : MonoBehaviour
{
    public List<GameObject> enemySpawner;
    public bool destroySpawner;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            for(int i = 0; i < enemySpawner.Count; i++)
            {
                if (destroySpawner)
                    Destroy(enemySpawner[i]);
                else
                    enemySpawner[i].GetComponent<EnemySpawner>().StopSpawn();
            }
            Destroy(gameObject);
        }
    }
}
