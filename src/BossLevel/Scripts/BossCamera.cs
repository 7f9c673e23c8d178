using UnityEngine;

public class BossCamera : MonoBehaviour
{
    PlayerCamera cameraScript;
    public GameObject camPosition;
    // Start is called before the first frame update
    void Start()
    {
        cameraScript = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<PlayerCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            cameraScript.BossCam(camPosition);
        }
    }
}
