using UnityEngine;

public class VortexDamage : MonoBehaviour
{
    public float vortexDamage;
    private Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        playerScript = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerScript.ApplyDamage(vortexDamage);
        }
    }
}
