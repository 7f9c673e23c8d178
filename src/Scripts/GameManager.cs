/*
 * Keeps a single static GameManager: any later copy destroys its own GameObject. Start sets
 * survival when an object tagged SurvivalMode exists.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public static GameManager instance;

    public bool survival;

    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        if (GameObject.FindGameObjectWithTag("SurvivalMode"))
        {
            survival = true;
        }
    }

    


}
