/*
 * Acts as a barrier. The player entering destroys the listed spawners, bullets from either side
 * are removed, and Tier1, Tier2 and Tier3 mobs have their health set to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class StopSpawnTriggerWall : MonoBehaviour
{
    public List<GameObject> enemySpawners;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // The wall is not destroyed, so each later player entry repeats this.
            for (int i = 0; i < enemySpawners.Count; i++)
            {
                    Destroy(enemySpawners[i]);
            }
        }

        if (other.gameObject.CompareTag("EnemyBullet") || other.gameObject.CompareTag("PlayerBullet"))
        {
            Destroy(other.gameObject);
        }

        if (other.gameObject.CompareTag("Tier1") || other.gameObject.CompareTag("Tier2") || other.gameObject.CompareTag("Tier3"))
        {
            // Only the health value is zeroed here; whatever happens next is left to
            // BaseMobScript.
            other.gameObject.GetComponent<BaseMobScript>().currentHealth = 0;
        }
    }
}
