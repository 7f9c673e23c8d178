using UnityEngine;

public class TOMHitbox : MonoBehaviour
{
    TOMFSM tomScript;
    // Start is called before the first frame update
    void Start()
    {
        tomScript = GetComponentInParent<TOMFSM>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other) //Collider
    {
        if (other.CompareTag("PlayerBullet"))
        {
            tomScript.ApplyDamage(other.GetComponent<Shoot>().bulletDamage);
            Destroy(other.gameObject);
        }
    }
}
