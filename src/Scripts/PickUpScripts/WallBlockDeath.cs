using System.Collections.Generic;
using UnityEngine;

public class WallBlockDeath : MonoBehaviour
{
    public List<GameObject> firewallBalls = new List<GameObject>();
    public int nextToRemove;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        nextToRemove = firewallBalls.Count;
        Debug.Log(nextToRemove);
    }

}
