/*
 * Mine that arms when a Player-tagged collider enters its trigger, then shows ExplosionCollider
 * for explodeTimer seconds before hiding it and destroying itself.
 */
using UnityEngine;

public class MineDropperShoot : MonoBehaviour
{
    public float explodeTimer = 0.2f;
    public GameObject ExplosionCollider;
    bool explode = false;

    void Update()
    {
        if (explode == true)
        {
            ExplosionCollider.SetActive(true);

            explodeTimer -= Time.deltaTime;

            if (explodeTimer <= 0)
            {
                ExplosionCollider.SetActive(false);
                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Later entries only set the flag again and do not restart the countdown.
            explode = true;         
        }
    }

}
