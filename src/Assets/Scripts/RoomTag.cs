/*
 * Labels an object with one of twelve room letters, A to L, held in thisRoom.
 */
using UnityEngine;

public class RoomTag : MonoBehaviour
{
    public enum Room
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J, 
        K,
        L
    };

    public Room thisRoom;


}
