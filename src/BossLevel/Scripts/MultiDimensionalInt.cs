/*
 * Inspector record for one boss ring: its object, health and firing positions.
 */
using UnityEngine;

[System.Serializable]
public class MultiDimensionalInt
{
    public GameObject ring;
    public float health;
    public GameObject[] firePos;
}
