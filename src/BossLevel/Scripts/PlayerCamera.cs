using UnityEngine;

// On the camera tagged "PlayerCamera": follows the player from its usual place, or holds the boss arena view
public class PlayerCamera : MonoBehaviour
{
    public float smooth = 0.3f;

    private Transform playerTransform;
    private Transform startingPos;
    private Vector3 offset;
    private GameObject bossPos;
    private bool inCinematic;

    // The camera's place in the scene, relative to the player, is its usual place over the player
    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        offset = transform.position - playerTransform.position;
        startingPos = new GameObject("CameraStartingPos").transform;
        startingPos.rotation = transform.rotation;
        GameEvents.current.OnCinematicEventBool += state => inCinematic = state;
    }

    // Keeps the usual place over the player and moves there, unless a cinematic moves the camera
    void LateUpdate()
    {
        startingPos.position = playerTransform.position + offset;
        if (!inCinematic)
        {
            Transform target = bossPos != null ? bossPos.transform : startingPos;
            transform.position = Vector3.Lerp(transform.position, target.position, smooth);
            transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, smooth);
        }
    }

    public Transform GetStartingPos()
    {
        return startingPos;
    }

    // Moves the camera to the boss arena's camera position
    public void BossCam(GameObject camPosition)
    {
        bossPos = camPosition;
    }
}
