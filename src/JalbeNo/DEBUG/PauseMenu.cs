using UnityEngine;
using TMPro;

/*
* This script handles the pause functionality of the game 
* singleton is also here for this script
*/
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement; //needed to change scenes

public class PauseMenu : MonoBehaviour
{
    GameObject pauseMenu;

    private PlayerInputActions inputAction; //Reference to the input manager

    GameObject savedFiles; //Reference to the save files UI

    //the below fields are used for save and load functionality
    SaveGame theSaveManager;                    //Reference to SaveGame script
    public static PauseMenu instance = null;    //Reference to public static PauseMenu called instance
    JsonStatsManager savedStats;                //Reference to JsonStatsManager script
    JsonStatsManager.Stats save1;               //Stats struct reference called save1
    JsonStatsManager.Stats save2;               //Stats struct reference called save2
    JsonStatsManager.Stats save3;               //Stats struct reference called save3
    [HideInInspector] public bool gameIsPaused = false;  //Bool for checking if game is paused from other scripts

    public GameObject InitButtonToSelect;       //GameObject of the initial selected button in the pause menu (Resume)

    //Functions for handling the singleton used for this script
    //---------------------------------------------//
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        inputAction = new PlayerInputActions();
    }

    private void OnEnable()
    {
        inputAction.Enable();
    }

    private void OnDisable()
    {
        inputAction.Disable();
    }
    //---------------------------------------------//

    void Start()
    {
        pauseMenu = transform.GetChild(0).gameObject;                   //Get pause menu image UI
        pauseMenu.SetActive(false);                                     //Disable pause menu at start

        //for loading save slot UI
        savedFiles = transform.GetChild(1).gameObject;                  //Get save files image UI
        savedFiles.SetActive(false);                                    //Disable save files UI at start

        //Load in the 3 possible saves
        savedStats = FindObjectOfType<JsonStatsManager>();              //Find JsonStatsManager
        save1 = savedStats.saveSlot1;                                   //Get Slot/Stat 1
        save2 = savedStats.saveSlot2;                                   //Get Slot/Stat 2
        save3 = savedStats.saveSlot3;                                   //Get Slot/Stat 3
        theSaveManager = FindObjectOfType<SaveGame>();                  //Find SaveGame script
    }



    void Update()
    {
        if(inputAction.PlayerControls.Pause.triggered)
        {
            if(SceneManager.GetActiveScene().buildIndex != 2)
            {
                Debug.Log("?");
                pauseMenu.SetActive(true);  //showUI
                gameIsPaused = true;        //Let other scripts know that the game is currently paused
                EventSystem.current.SetSelectedGameObject(InitButtonToSelect);//Auto select resume
                Time.timeScale = 0;         //stop time
            }

        }
    }

    //Functions for pause menu buttons
    //---------------------------------------------//
    public void ResumeGame()            //Resume gameplay
    {
        Time.timeScale = 1;             //Resume game
        pauseMenu.SetActive(false);     //Take pause UI away
        gameIsPaused = false;           //Let other scripts know that the game is no longer paused
    }
    public void SaveGame()              //Save player state
    {
        savedStats.SaveToFile();        //Save to Json file which file was selected before
        ResumeGame();                   //Resume game and take UI away
    }
    public void LoadGame()              //Load player state
    {
        pauseMenu.SetActive(false);     //Disable pause menu
        savedFiles.SetActive(true);     //Enable files to be loaded (UI)
    }
    public void ExitGame()              //Exit to main menu
    {
        SceneManager.LoadScene("MainMenu"); //Exit to main menu
        ResumeGame();
    }

    //Functions for selecting files and loading them in
    //---------------------------------------------//
    public void SelectSavedFile1()      //Load save file one
    {
        theSaveManager.saveSlot1 = true;    //Let SaveGame script know that the player has selected save slot one
        theSaveManager.saveSlot2 = false;   //Deselect the other save slots
        theSaveManager.saveSlot3 = false;

        Time.timeScale = 1;                 //Resume game
        gameIsPaused = false;               //The game is no longer paused
        savedFiles.SetActive(false);        //Hide files to be loaded

        savedStats.LoadSave(ref save1);     //Load save file one
        savedStats.LoadPlayerStats(save1);  //Load save file one for player stats to match
        
    }
    public void SelectSavedFile2()              //Load save file two  //Repeat steps above
    {
        theSaveManager.saveSlot2 = true;
        theSaveManager.saveSlot3 = false;
        theSaveManager.saveSlot1 = false;
        Time.timeScale = 1;
        gameIsPaused = false;
        savedFiles.SetActive(false);

        savedStats.LoadSave(ref save2);
        savedStats.LoadPlayerStats(save2);

    }
    public void SelectSavedFile3()              //Load save file three  //Repeat steps above
    {
        theSaveManager.saveSlot3 = true;
        theSaveManager.saveSlot2 = false;
        theSaveManager.saveSlot1 = false;

        Time.timeScale = 1;
        gameIsPaused = false;
        savedFiles.SetActive(false);

        savedStats.LoadSave(ref save3);
        savedStats.LoadPlayerStats(save3);
    }
    //---------------------------------------------//
}
