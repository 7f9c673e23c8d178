/*
 * Shows a prompt while the player stands in this trigger. Pressing the OpenUI input there opens a
 * trophy panel, pauses the game and fills the panel from the stats of the flagged save slot.
 * GoBack resumes time, moves the player to playerSpawn and hides the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class TrophyRoomTrigger : MonoBehaviour
{
    public Text killsText;
    public Text shellNodeText;
    public Text speedNodeText;
    public Text tankNodeText;
    public Text splitNodeText;
    public Text pulsatingNodeText;
    public Text leechNodeText;
    
    public Text levelBeatenText;

    public GameObject trophyUI;
    public GameObject trophyText;
    public Transform playerSpawn;

    GameObject thePlayer;
    SaveGame theSaveManager;
    JsonStatsManager jsonStats;

    PlayerInputActions playerInput;
    bool inTrophy;

    private void Awake()
    {
        // Created in Awake because Unity runs Awake before OnEnable, which enables these actions.
        playerInput = new PlayerInputActions();
    }

    void Start()
    {
        trophyUI.SetActive(false);
        trophyText.SetActive(false);
        inTrophy = false;
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        theSaveManager = FindObjectOfType<SaveGame>();
        jsonStats = FindObjectOfType<JsonStatsManager>();
        
    }

    private void OnEnable()
    {
        playerInput.Enable();
    }

    private void OnDisable()
    {
        playerInput.Disable();
    }

    void Update()
    {
        if (inTrophy)
        {
            // Only read while inTrophy is true, so the panel cannot open from outside the room.
            if (playerInput.PlayerControls.OpenUI.triggered)
            {
                trophyUI.SetActive(true);
                // A timeScale of 0 pauses the game; GoBack is where it returns to 1.
                Time.timeScale = 0f;
                CheckFileToDisplayStats();
            }
        }

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Stay reasserts the flag on each physics step the player remains inside, and Exit
            // clears it.
            inTrophy = true;
            trophyText.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inTrophy = false;
            trophyText.SetActive(false);
        }
    }

    public void GoBack()
    {
        Time.timeScale = 1;
        thePlayer.transform.position = playerSpawn.position;
        trophyUI.SetActive(false);
        trophyText.SetActive(false);
    }

    /// <summary>
    /// The checks are independent, so when several slot flags are set, the last matching slot's
    /// stats are the ones left on screen; with no flag set the texts keep their old values.
    /// </summary>
    void CheckFileToDisplayStats()
    {
        if (theSaveManager.saveSlot1)
        {
            UseFile(jsonStats.saveSlot1);
        }
        if(theSaveManager.saveSlot2)
        {
            UseFile(jsonStats.saveSlot2);
        }
        if(theSaveManager.saveSlot3)
        {
            UseFile(jsonStats.saveSlot3);
        }
    }

    void UseFile(JsonStatsManager.Stats myStats)
    {
        killsText.text = "Total Kills: " + myStats.enemiesKilledCounter.ToString();
        shellNodeText.text = "Shell Node Kills: " + myStats.shellNodeCounter.ToString();
        speedNodeText.text = "Speed Node Kills: " + myStats.speedNodeCounter.ToString();
        tankNodeText.text = "Tank Node Kills: " + myStats.tankNodeCounter.ToString();
        splitNodeText.text = "Split Node Kills: " + myStats.splitNodeCounter.ToString();
        pulsatingNodeText.text = "Pulsating Node Kills: " + myStats.pulsatingNodeCounter.ToString();
        leechNodeText.text = "Leech Node Kills: " + myStats.leechCounter.ToString();

        // The total is the fixed text 25, for example "7/25 Levels Completed".
        levelBeatenText.text = myStats.levelsBeaten.ToString() + "/25 Levels Completed";
    }
}
