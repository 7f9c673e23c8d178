/*
 * Fades in the start alpha of all child particle systems and destroys the object baseDestroyTimer
 * seconds after Start.
 */
using UnityEngine;

public class SpawnPosTime : MonoBehaviour
{
    public float baseDestroyTimer = 10f; //Seconds
    float destroyTimer;
    ParticleSystem[] spawnParticles;

    private void Start()
    {
        spawnParticles = GetComponentsInChildren<ParticleSystem>();
        destroyTimer = baseDestroyTimer;
        for (int i = 0; i < spawnParticles.Length; i++)
        {
            var main = spawnParticles[i].main;
            main.startColor = new Color(main.startColor.color.r, main.startColor.color.g, main.startColor.color.b, 0);
        }
        Destroy(this.gameObject, baseDestroyTimer);
    }

    private void Update()
    {
        // destroyTimer starts at baseDestroyTimer, so on the first frame it passes that value and
        // is reset to 0. After that the alpha rises from 0 to 1 over baseDestroyTimer; with 10, it
        // reaches 0.5 after 5 seconds.
        destroyTimer += Time.deltaTime;
        if (destroyTimer <= baseDestroyTimer)
        {
            for (int i = 0; i < spawnParticles.Length; i++)
            {
                var main = spawnParticles[i].main;
                main.startColor = new Color(main.startColor.color.r, main.startColor.color.g, main.startColor.color.b, destroyTimer / baseDestroyTimer);
            }
        }
        else if (destroyTimer >= baseDestroyTimer)
        {
            destroyTimer = 0;
        }
    }
}
