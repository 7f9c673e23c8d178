/*
 * Child trigger of a SurvivalDoor. When the player enters, it shows the door's prompt text and
 * stores the door on the Player as its target. On exit it hides the prompt and clears both fields.
 */
using UnityEngine;

public class SurvDoorTrigger : MonoBehaviour
{
    UIManager uIManager;
    SurvivalDoor thisDoor;

    void Start()
    {
        // Reads uiManager after SurvivalDoor.Awake has filled it in, since Awake runs before
        // Start.
        uIManager = transform.parent.GetComponent<SurvivalDoor>().uiManager;
        thisDoor = transform.parent.gameObject.GetComponent<SurvivalDoor>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            uIManager.DisplayUI(thisDoor.UIText);
            other.GetComponent<Player>().inSurvDoorwayTrigger = true;
            other.GetComponent<Player>().targetSurvDoorway = transform.parent.gameObject;
        }
       
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            uIManager.DisableUI();
            other.GetComponent<Player>().inSurvDoorwayTrigger = false;
            other.GetComponent<Player>().targetSurvDoorway = null;
        }
    }
}
