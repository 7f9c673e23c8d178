using UnityEngine;
using TMPro;

public class EnterLevel : MonoBehaviour
{

    public int theLevel;                                                //Variable to store correct level build index
    public TextMeshProUGUI enterLevelText;                              //Text for displaying an UI window for entering that level
    public TextMeshPro level;                                           //Text connected to the level the door represents
    LoadLevel levelManager;                                             //Reference to loading level script

    void Start()
    {
        levelManager = FindObjectOfType<LoadLevel>();           //Find object of type LoadLevel
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)         //If player enters the level trigger box
    {
        if (other.gameObject.tag == "Player")             //If player
        {
            levelManager.buildIndex = theLevel;                 //The selected level is the one the door is connected to
            levelManager.levelQuestion.SetActive(true);         //Turn on the enter level window

            enterLevelText.text = "Do you want to enter " + level.text + "?";       //Display what level the player wants to go into
        }
    }
    private void OnTriggerExit(Collider other)      //If player exits the level trigger box
    {
        if (other.gameObject.tag == "Player")                     //If player, return back to normal
        {
            levelManager.levelQuestion.SetActive(false);
        }
    }


}
