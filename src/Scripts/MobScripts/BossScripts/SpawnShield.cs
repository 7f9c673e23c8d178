using UnityEngine;

public class SpawnShield : MonoBehaviour
{
    public float destroyTimer;
    public float speed;

    Rigidbody rb;

    float xScale = 1;
    float yScale = 0.3f;
    float zScale = 0.1f;
    float yDegree = 180;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Destroy(gameObject, destroyTimer);
    }

    // Update is called once per frame
    void Update()
    {
        rb.velocity = transform.TransformDirection(new Vector3(0f, 0f, speed));

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Tier1") {

            other.gameObject.transform.parent = gameObject.transform;
            other.gameObject.transform.localScale = new Vector3(xScale, 1f / yScale, 1f / zScale);//compensates for the shield parent natural scale
            other.gameObject.GetComponent<BaseMobScript>().moveSpeed = 0;//just so they arent set off on their own

            other.gameObject.GetComponent<BoxCollider>().isTrigger = true;//SPECIFICALLY changes the mobs box collider to trigger, not all box colliders

            yDegree = other.gameObject.GetComponent<Transform>().rotation.y;

        }
    }
}
