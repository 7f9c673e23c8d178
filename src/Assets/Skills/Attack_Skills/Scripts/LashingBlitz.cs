using UnityEngine;

public class LashingBlitz : MonoBehaviour
{
    private float destroyTimer = 0.5f;

    //This script is luckily very simple
    private void Start()
    {
        Destroy(gameObject, destroyTimer);
    }
}
