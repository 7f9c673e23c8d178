using UnityEngine;

public class SpawnerAggroRange : MonoBehaviour
{
    GameObject parentObj;

    void Start()
    {
        parentObj = transform.parent.gameObject;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(!parentObj.activeInHierarchy)
            {
                parentObj.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (parentObj.activeInHierarchy)
            {
                parentObj.SetActive(false);
            }
        }
    }
}
