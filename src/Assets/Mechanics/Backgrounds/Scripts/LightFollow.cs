/*
 * Keeps this object a fixed height above the object tagged Player and turned to the player's
 * rotation, copying both every frame so anything it carries tracks the player. Start caches the
 * player and its transform for Update, so a Player-tagged object must exist when Start runs.
 */
using UnityEngine;

public class LightFollow : MonoBehaviour
{
    
    private GameObject player;
    private Transform playerTransform;
    private GameObject bossPos;
    private Camera cameraComponent;
    private Player playerScript;
    
    public float height;
    public float startZoomSpeed;
    public float smooth = 0.3f;
    
    private bool movementLockOnce;
    [HideInInspector]
    public bool bossCam;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
        playerTransform = player.transform;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 camPos;
        camPos.x = playerTransform.position.x;
        camPos.z = playerTransform.position.z;
        // Only y is offset, by height, so the object sits straight above the player.
        camPos.y = playerTransform.position.y + height;
        transform.position = camPos;

        transform.rotation = player.transform.rotation;
        
     
    }
}
