/*
 * Component that stores an integer ID set in the Inspector.
 */
using UnityEngine;

public class FloorTile : MonoBehaviour
{
    public int ThisID;
}
