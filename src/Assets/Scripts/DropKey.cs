using UnityEngine;

public class DropKey : MonoBehaviour
{
    //Data
    public GameObject Key;
    private Vector3 positiononMap;

    //Functions
    void Start()
    {

    }

    void Update()
    {
        positiononMap = this.transform.position;
    }

    private void OnDestroy()
    {
        if (!gameObject.scene.isLoaded) return; // the scene is unloaded or the game quits: the enemy was not killed
        Instantiate(Key, new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Quaternion.identity);  //Creates Key
    }
}
