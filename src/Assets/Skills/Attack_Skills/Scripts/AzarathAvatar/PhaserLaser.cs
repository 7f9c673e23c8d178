using UnityEngine;

public class PhaserLaser : MonoBehaviour
{
    private float destroyTimer = 0.5f;

    //This script is luckily very simple
    private void Start()
    {
        Destroy(gameObject, destroyTimer);
    }
}
