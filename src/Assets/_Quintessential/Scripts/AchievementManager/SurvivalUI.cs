using UnityEngine;

public class SurvivalUI : MonoBehaviour
{
    public GameObject Player;
    public GameObject UIElement;

    // Start is called before the first frame update
    void Start()
    {
        UIElement.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            UIElement.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            UIElement.SetActive(false);
        }
    }
}
