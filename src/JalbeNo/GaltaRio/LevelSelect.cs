using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{

    public Text levelText;      //referencing text objects in editor
    public Text lockedDoor;

    public bool level1;         //bool for knowing if ui shows up.
    public bool level2;
    public bool level3;
    public bool level4;         //bool for knowing if ui shows up.
    public bool level5;
    public bool level6;
    public bool level7;         //bool for knowing if ui shows up.
    public bool level8;
    public bool level9;
    public bool level10;        //bool for knowing if ui shows up.
    public bool level11;
    public bool level12;
    public bool level13;        //bool for knowing if ui shows up.
    public bool level14;
    public bool level15;

    private SaveGame saveManager; //reference save script
    private bool isLocked;


    // Start is called before the first frame update
    void Start()
    {
        lockedDoor.enabled = false; //on start, disable locked door text
        levelText.enabled = false; //on start, disable level text
        saveManager = FindObjectOfType<SaveGame>(); //Search for the SaveGame object
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider other) //while player is inside
    {
        if (other.gameObject.tag == "Player") //overtime
        {
            LevelDoors();
        }
    }
    void OnTriggerExit(Collider other) //if player leaves
    {
        if (other.gameObject.tag == "Player") //when player leaves
        {
            levelText.enabled = false;  //text isnt shown
            if (lockedDoor.enabled == true)
            {
                lockedDoor.enabled = false;  //text isnt shown
            }
        }
    }

    public void LevelDoors()
    {
        if (level1) 
        {
            levelText.enabled = true;
            lockedDoor.enabled = false;
        }
        if (level2) // door 1
        {
            if (saveManager.lvl1Done) //if finished level 1
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            { 
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level 1 - show locked door prompt
            }
        }
        if (level3) //door 2
        {
            if (saveManager.lvl2Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level4) //door 3
        {
            if (saveManager.lvl3Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level5) //door 4
        {
            if (saveManager.lvl4Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level6)// do 5
        {
            if (saveManager.lvl5Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level7) //door 6
        {
            if (saveManager.lvl6Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level8)
        {
            if (saveManager.lvl7Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level9) //door 8
        {
            if (saveManager.lvl8Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level10) //door 9
        {
            if (saveManager.lvl9Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level11) //door 10
        {
            if (saveManager.lvl10Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level12)
        {
            if (saveManager.lvl11Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level13) //door 12
        {
            if (saveManager.lvl12Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level14)
        {
            if (saveManager.lvl13Done) //if finished level
            {
                levelText.enabled = true;
                isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
        if (level15) //door 14
        {
            if (saveManager.lvl14Done) //if finished level
            {
                levelText.enabled = true;
                 isLocked = false;
            }
            else
            {
                lockedDoor.enabled = true;
                isLocked = true;
                //if not finished level - show locked door prompt
            }
        }
    }
}
