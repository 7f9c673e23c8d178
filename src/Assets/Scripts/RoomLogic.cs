/*
 * Tracks which room this object stands in. Every groundCheckInterval seconds it casts a ray
 * straight down and copies the ThisID of the FloorTile it hits into currentRoomID, which
 * SpawnManager uses to choose spawners.
 */
using UnityEngine;

public class RoomLogic : MonoBehaviour
{
    

    public float groundCheckTimer;
    public float groundCheckInterval;
    public int currentRoomID;
   
    // Update is called once per frame
    void Update()
    {
        groundCheckTimer += Time.deltaTime;

        if (groundCheckTimer > groundCheckInterval)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, Vector3.down, out hit))
            {
                if (hit.collider.GetComponent<FloorTile>() != null)
                {
                    currentRoomID = hit.collider.gameObject.GetComponent<FloorTile>().ThisID;
                    Debug.Log("in room: " + currentRoomID);
                }
                else Debug.LogError("Not getting a floor tag");

            }
            // The timer resets after every check, hit or not. A missed ray, or a hit with no
            // FloorTile, keeps the previous room ID.
            groundCheckTimer = 0;
        }
        
    }
}
