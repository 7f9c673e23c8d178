using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorManager : MonoBehaviour
{

    //REFERENCE SAVE SCRIPT
    SaveGame theSaveManager;

    void Start()
    {


        //FIND SAVE SCRIPT
        theSaveManager = FindObjectOfType<SaveGame>(); //Search for object in hierarchy of type SaveGame

    }

    void Update()
    {

    }


    /// <summary>
    /// This function can be used by a button to LOCK all doors
    /// </summary>
    public void LockAllLevels()
    {
        theSaveManager.lvl1Done = false;
        theSaveManager.lvl2Done = false;
        theSaveManager.lvl3Done = false;
        theSaveManager.lvl4Done = false;
        theSaveManager.lvl5Done = false;
        theSaveManager.lvl6Done = false;
        theSaveManager.lvl7Done = false;
        theSaveManager.lvl8Done = false;
        theSaveManager.lvl9Done = false;
        theSaveManager.lvl10Done = false;
        theSaveManager.lvl11Done = false;
        theSaveManager.lvl12Done = false;
        theSaveManager.lvl13Done = false;
        theSaveManager.lvl14Done = false;
        theSaveManager.lvl15Done = false;
    }

    /// <summary>
    /// This function can be used by a button to UNLOCK all doors
    /// </summary>
    public void UnlockAllLevels()
    {
        theSaveManager.lvl1Done = true;
        theSaveManager.lvl2Done = true;
        theSaveManager.lvl3Done = true;
        theSaveManager.lvl4Done = true;
        theSaveManager.lvl5Done = true;
        theSaveManager.lvl6Done = true;
        theSaveManager.lvl7Done = true;
        theSaveManager.lvl8Done = true;
        theSaveManager.lvl9Done = true;
        theSaveManager.lvl10Done = true;
        theSaveManager.lvl11Done = true;
        theSaveManager.lvl12Done = true;
        theSaveManager.lvl13Done = true;
        theSaveManager.lvl14Done = true;
        theSaveManager.lvl15Done = true;
    }

}
