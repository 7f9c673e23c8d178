using UnityEngine;

public class TextTimer : MonoBehaviour
{
    public float DestroyTimer = 1.2f;
    public Vector3 offset = new Vector3(0, 0.1f, 0);

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, DestroyTimer);
        transform.position += offset;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
