using UnityEngine;                      //Needed for UI component and Vector
using UnityEngine.SceneManagement;      //Needed for changing scene
using TMPro;                            //Needed for TMP text components
using System.Collections;               //Needed for Ienumerator

public class MainMenu : MonoBehaviour   //Reference to mainmenu class
{

    public LoadingScreen LoadingScript;                                                 //Current scene loading script
    SaveGame saveScript;                                                                //Save game script object
    JsonStatsManager slots;                                                             //Stat manager object

    public TextMeshProUGUI slot1Timer;                                                  //Text corresponding to save file 1
    public TextMeshProUGUI slot1Name;                                                   //Text corresponding to name of save file 1
    public TextMeshProUGUI slot2Timer;                                                  //Text corresponding to save file 2
    public TextMeshProUGUI slot2Name;                                                   //Text corresponding to name of save file 2
    public TextMeshProUGUI slot3Timer;                                                  //Text corresponding to save file 3
    public TextMeshProUGUI slot3Name;                                                   //Text corresponding to name of save file 3
    public TMP_InputField newFileUI;                                                    //UI input field
    public TMP_InputField newFileUI2;                                                   //UI input field
    public TMP_InputField newFileUI3;                                                   //UI input field
    public TextMeshProUGUI textNewFile;                                                 //Text to display the first time entering input
    [HideInInspector] public TextMeshProUGUI placeholderName;                           //Placeholder text
    [HideInInspector] public TextMeshProUGUI placeholderName2;                          //Placeholder text
    [HideInInspector] public TextMeshProUGUI placeholderName3;                          //Placeholder text
    [HideInInspector] public TextMeshProUGUI fileNameUI;                                //File name text
    [HideInInspector] public TextMeshProUGUI fileNameUI2;                               //File name text
    [HideInInspector] public TextMeshProUGUI fileNameUI3;                               //File name text
    public LoadoutData SOLoadoutData;                                                   //Loadout data script to be passed into a scriptable object

    void Start()
    {
        //FIND SAVE SCRIPT
        saveScript = FindObjectOfType<SaveGame>();
        slots = FindObjectOfType<JsonStatsManager>();

        //Sets timer text to be displayed and name of save file
        slot1Timer.text = "Time Played: " + slots.saveSlot1.timePlayed;
        slot1Name.text = slots.saveSlot1.name;
        slot2Timer.text = "Time Played: " + slots.saveSlot2.timePlayed;
        slot2Name.text = slots.saveSlot2.name;
        slot3Timer.text = "Time Played: " + slots.saveSlot3.timePlayed;
        slot3Name.text = slots.saveSlot3.name;

        //Turn off new save UI
        newFileUI.gameObject.SetActive(false);
        newFileUI2.gameObject.SetActive(false);
        newFileUI3.gameObject.SetActive(false);

        //Set the file UI name
        fileNameUI = newFileUI.gameObject.transform.GetChild(0).GetChild(2).GetComponent<TextMeshProUGUI>();
        fileNameUI.text = slot1Name.text;
        fileNameUI2 = newFileUI2.gameObject.transform.GetChild(0).GetChild(2).GetComponent<TextMeshProUGUI>();
        fileNameUI2.text = slot2Name.text;
        fileNameUI3 = newFileUI3.gameObject.transform.GetChild(0).GetChild(2).GetComponent<TextMeshProUGUI>();
        fileNameUI3.text = slot3Name.text;

        //Get the placeholder name
        placeholderName = newFileUI.gameObject.transform.GetChild(0).GetChild(1).GetComponent<TextMeshProUGUI>();
        placeholderName2 = newFileUI2.gameObject.transform.GetChild(0).GetChild(1).GetComponent<TextMeshProUGUI>();
        placeholderName3 = newFileUI3.gameObject.transform.GetChild(0).GetChild(1).GetComponent<TextMeshProUGUI>();

        //Disable Text new file
        textNewFile.enabled = false;
    }

    public void OnSelect()  //Function that serves to clear the placeholder text in the input field
    { 
        if (saveScript.saveSlot1)                   //If save slot one is active, clear the placeholder text of input field
        {
            placeholderName.text = "";
        }

        if (saveScript.saveSlot2)                   //If save slot two is active, clear the placeholder text of input field
        {
            placeholderName2.text = "";
        }

        if (saveScript.saveSlot3)                   //If save slot three is active, clear the placeholder text of input field
        {
            placeholderName3.text = "";
        }
    }

    public void TurnOffSaveUI()                     //Return mainmenu back to normal when saving is complete
    {
        textNewFile.enabled = false;                            //Disable Text new file
        newFileUI.gameObject.SetActive(false);                  //Disables save UI when setting name to empty
        newFileUI2.gameObject.SetActive(false);                 
        newFileUI3.gameObject.SetActive(false);                 
    }                                                           
    


    //Functions for loading the demo scene with pre-made stats
    //---------------------------------------------//
    public void LoadVitDemo()
    {
        SOLoadoutData.SetLoadout(LoadoutData.Loadouts.Vitality);    //Set loadout to Vitality
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        LoadingScript.LoadLevelASync(1);                            //Loads game scene
    }
    public void LoadPowerDemo()
    {
        SOLoadoutData.SetLoadout(LoadoutData.Loadouts.Power);       //Set loadout to Power
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        LoadingScript.LoadLevelASync(1);                            //Loads game scene
    }
    public void LoadUtilDemo()
    {
        SOLoadoutData.SetLoadout(LoadoutData.Loadouts.Utility);     //Set loadout to Utility
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        LoadingScript.LoadLevelASync(1);                            //Loads game scene
    }
    //---------------------------------------------//



    //Function for quitting game
    public void QuitApplication()
    {
        Application.Quit();
    }

    //Make sure name is not empty
    public void StartGame()
    {
        if (saveScript.saveSlot1)                   //If save slot one is active, make sure input field isn't empty/nameless
        {
            if (fileNameUI.text.Length <= 1)                //If not, disable save UI
            {
                TurnOffSaveUI();
                return;
            }
            else
            {
                slots.SaveToFile();                         //Else save the name
            }
        }
        
        if (saveScript.saveSlot2)
        {
            if (fileNameUI2.text.Length <= 1)
            {
                TurnOffSaveUI();
                return;
            }
            else
            {
                slots.SaveToFile();
            }
        }
        
        if (saveScript.saveSlot3)
        {
            if (fileNameUI3.text.Length <= 1)
            {
                TurnOffSaveUI();
                return;
            }
            else
            {
                slots.SaveToFile();
            }
        }
        
        
        SOLoadoutData.SetLoadout(LoadoutData.Loadouts.None);    //A save slot plays without a demo loadout
        SceneManager.LoadScene(1);              //Load game scene
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
    }


    //Main-Menu camera transition functions for animating front screen to the side settings screen or to the opposite side options screen
    //---------------------------------------------//
    public Animator CameraObject;
    public Animator CameraObject2;
    public void AnimatetoScreen1()              //Back to counter
    {
        CameraObject.SetFloat("AnimatetoPos1", 1);
        CameraObject2.SetFloat("AnimatetoPos1", 1);
        CameraObject.SetFloat("AnimatetoPos2", 1);
        CameraObject2.SetFloat("AnimatetoPos2", 1);
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
    }
    public void AnimatetoSettings()             //To the settings screen
    {
        CameraObject.SetFloat("AnimatetoPos1", 1);
        CameraObject2.SetFloat("AnimatetoPos1", 1);
        CameraObject.SetFloat("AnimatetoPos2", 0);
        CameraObject2.SetFloat("AnimatetoPos2", 0);
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
    }
    public void AnimatetoOptions()             //To the options screen
    {
        CameraObject.SetFloat("AnimatetoPos1", 0);
        CameraObject2.SetFloat("AnimatetoPos1", 0);
        CameraObject.SetFloat("AnimatetoPos2", 0);
        CameraObject2.SetFloat("AnimatetoPos2", 0);
        CameraObject.SetFloat("AnimatetoPos3", 1);
        CameraObject2.SetFloat("AnimatetoPos3", 1);
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
    }
    public void AnimatingtoMainScreen()         //Back to front screen
    {
        CameraObject.SetFloat("AnimatetoPos1", 0);
        CameraObject2.SetFloat("AnimatetoPos1", 0);
        CameraObject.SetFloat("AnimatetoPos2", 0);
        CameraObject2.SetFloat("AnimatetoPos2", 0);
        AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    //---------------------------------------------//








    //Save slot functions

    public void SelectFile1()                                   //Function for selecting file 1
    {
        //Set current save to the correct save slot
        saveScript.saveSlot1 = true;
        saveScript.saveSlot2 = false;
        saveScript.saveSlot3 = false;

        if (slots.saveSlot1.name != "Save_Slot_1")              //If a save file already exists, go to hub world
        {
            StartGame();
            AkSoundEngine.PostEvent("Play_Accept", gameObject);
        }                                                       //Else..
        else
        {
            EnterNewFileName();                                 //Save the name...go to hub world
            AkSoundEngine.PostEvent("Play_Accept", gameObject);
        }
    }

    public void SelectFile2()                                   //Function for selecting file 2
    {
        //Set current save to the correct save slot
        saveScript.saveSlot2 = true;
        saveScript.saveSlot3 = false;
        saveScript.saveSlot1 = false;

        if (slots.saveSlot2.name != "Save_Slot_2")              //If a save file already exists, go to hub world
        {
            StartGame();
            AkSoundEngine.PostEvent("Play_Accept", gameObject);
        }                                                       //Else..
        else
        {
            EnterNewFileName();                                 //Save the name...go to hub world
            AkSoundEngine.PostEvent("Play_Accept", gameObject);
        }
    }

    public void SelectFile3()                                   //Function for selecting file 3
    {
        //Set current save to the correct save slot
        saveScript.saveSlot3 = true;
        saveScript.saveSlot1 = false;
        saveScript.saveSlot2 = false;

        if (slots.saveSlot3.name != "Save_Slot_3")              //If a save file already exists, go to hub world
        {
            StartGame();
            AkSoundEngine.PostEvent("Play_Accept", gameObject);
        }                                                       //Else..
        else
        {
            EnterNewFileName();                                 //Save the name...go to hub world
            AkSoundEngine.PostEvent("Play_Accept", gameObject);
        }
    }

    public void SurvivalModeStart()
    {
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
    }

    public void EnterNewFileName()                                                  //When player must save a name for their save
    {
        if (saveScript.saveSlot1)                                                   //If save slot one is selected, go through process of enter name
        {
            newFileUI.gameObject.SetActive(true);                                   //Enable new file input field
            placeholderName.text = slots.saveSlot1.name;                            //Set placeholder text
            textNewFile.enabled = true;                                             //Text shows up
        }

        if (saveScript.saveSlot2)                                                   //If save slot two is selected, go through process of enter name
        {
            newFileUI2.gameObject.SetActive(true);                                  //Enable new file input field
            placeholderName2.text = slots.saveSlot2.name;                           //Set placeholder text
            textNewFile.enabled = true;                                             //Text shows up
        }

        if (saveScript.saveSlot3)                                                               //If save slot three is selected, go through process of enter name
        {
            newFileUI3.gameObject.SetActive(true);                                              //Enable new file input field
            placeholderName3.text = slots.saveSlot3.name;                                       //Set placeholder text
            textNewFile.enabled = true;                                                         //Text shows up
        }
        
    }
}
