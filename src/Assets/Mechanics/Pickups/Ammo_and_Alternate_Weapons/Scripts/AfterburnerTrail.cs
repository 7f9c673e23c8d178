using UnityEngine;

public class AfterburnerTrail : MonoBehaviour
{
    
    private Player playerScript;
    private GameObject player;
    private float destroyTimer = 2.5f;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        Destroy(gameObject, destroyTimer);
    }
}
