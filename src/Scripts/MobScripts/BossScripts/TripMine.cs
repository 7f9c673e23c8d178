using UnityEngine;

public class TripMine : MonoBehaviour
{
    //tripmine

    private float explodeTimer = 0.5f;
    public GameObject ExplosionCollider;
    private bool explode;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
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

    public void SpawnExplosion()
    {
        explode = true;
    }
}
