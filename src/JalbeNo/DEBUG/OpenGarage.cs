using UnityEngine;
using TMPro;

public class OpenGarage : MonoBehaviour
{
    public GameObject garageUI;
    public GameObject garageText;
    public Transform spawnPlayer;

    GameObject thePlayer;                           //Player GameObject reference
    Renderer playerRend;

    private SaveGame saveManager;                   //Reference to save manager script
    SkinManager skinScript;                         //Script reference
    JsonStatsManager jsonStats;


    //Reference to input manager
    private PlayerInputActions playerInput;

    bool inGarage = false;                          //Bool for pressing the open UI input

    void Awake()                                    //Awake called before Start
    {
        playerInput = new PlayerInputActions();     //Default input action map
    }
    private void OnEnable()
    {
        playerInput.Enable();                       //Enable input map
    }
    private void OnDisable()
    {
        playerInput.Disable();                      //Disable input map
    }


    void Start()
    {
        garageUI.SetActive(false);                                                      //Disable UI
        garageText.SetActive(false);                                                    //Disable garage text
        thePlayer = GameObject.FindGameObjectWithTag("Player");                         //Get Player GameObject
        playerRend = thePlayer.GetComponent<Renderer>();                                //Get player renderer

        saveManager = FindObjectOfType<SaveGame>();                                     //Get SaveGame script
        skinScript = FindObjectOfType<SkinManager>();                                   //Get SkinManager script
        jsonStats = FindObjectOfType<JsonStatsManager>(); //Search for object in hierarchy of type JsonStatsManager
    }

    void Update()
    {
        /*
        * So if player is near the trigger collider and the open UI input is pressed, open Garage UI
        */
        if (inGarage == true)
        {
            if (playerInput.PlayerControls.OpenUI.triggered)
            {
                Time.timeScale = 0; //also pause game here
                garageUI.SetActive(true);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        /*
        * If player enters trigger collider then will be able to open GarageUI
        */
        if (other.gameObject.tag == "Player")
        {
            inGarage = true;      //can access the garage
            garageText.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other) //When player leaves trigger collider
    {
        if (other.gameObject.tag == "Player")
        {
            inGarage = false;     // no longer in garage
            garageText.SetActive(false);
        }
    }

    public void EquipRed()
    {
        for(int i = 0; i < skinScript.theLights.Length; i++)
        {
            skinScript.theLights[i].color = new Color32(255, 0, 0, 255);
        }
        playerRend.material = skinScript.playerSkins[0]; //Change player skin of prefab
        garageUI.SetActive(false);  //bring back HUD
        saveManager.SaveRedSkin();  //save equip red
        Time.timeScale = 1;         //Resume game
        thePlayer.transform.position = spawnPlayer.position; //Move Damon back to the spawn location

        jsonStats.SaveToFile();
    }

    public void EquipBlue()
    {
        for (int i = 0; i < skinScript.theLights.Length; i++)
        {
            skinScript.theLights[i].color = new Color32(0, 0, 255, 255);
        }
        playerRend.material = skinScript.playerSkins[1]; //Change player skin
        garageUI.SetActive(false);  //bring back HUD
        saveManager.SaveBlueSkin(); //save equip blue
        Time.timeScale = 1;         //Resume game
        thePlayer.transform.position = spawnPlayer.position; //Move Damon back to the spawn location

        jsonStats.SaveToFile();
    }

    public void GoBack() //go back to game without changing the skin
    {
        garageUI.SetActive(false);  //bring back HUD
        Time.timeScale = 1;         //Resume game
        thePlayer.transform.position = spawnPlayer.position; //Move Damon back to the spawn location
    }
}
