/*
 * When the player enters, it records this level as done in the save and stats managers, then ends
 * play. It kills enemies, locks controls, plays the end conversation and cancels spawning. It then
 * waits 3 seconds, shows the fade, waits 2.5 more and asks the loading screen to load level 2
 * asynchronously. Both managers are located once in Start and must exist in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeatLevel : MonoBehaviour
{
    public int levelNumber;
    SaveGame saveManager;
    JsonStatsManager jsonStats;

    public ConversationData EndDemoConvo;

    public GameObject Fade;
    public GameObject targetLoadingScreen;

    void Start()
    {
        saveManager = FindObjectOfType<SaveGame>();
        jsonStats = FindObjectOfType<JsonStatsManager>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // No guard stops a second entry from starting another run of the sequence.
            StartCoroutine(EndDemo());
        }
    }

    IEnumerator EndDemo()
    {
        // Saving happens first, before any wait, so completion is recorded even if the scene
        // changes mid-sequence.
        CheckLevel();
        jsonStats.lvlDone = true;
        GameEvents.current.KillAllEnemies();

        Debug.Log("1");
        GameEvents.current.LockPlayerControls();
        Debug.Log("2");
        GameEvents.current.TriggerConvorsation(EndDemoConvo);
        Debug.Log("3");
        GameEvents.current.CancelAllSpawning();
        Debug.Log("4");

        // These waits use scaled time and would stall if timeScale were 0.
        yield return new WaitForSeconds(3);

        Debug.Log("5");
        Fade.SetActive(true);
        yield return new WaitForSeconds(2.5f);



        // The loading screen object must carry a LoadingScreen component.
        targetLoadingScreen.GetComponent<LoadingScreen>().LoadLevelASync(2);
        yield return null;
    }

    /// <summary>
    /// Maps levelNumber 1 to 25 onto the matching lvlNDone flag; any other value changes nothing.
    /// </summary>
    public void CheckLevel()
    {
        if(levelNumber == 1)
        {
            saveManager.lvl1Done = true;
        }
        else if (levelNumber == 2)
        {
            saveManager.lvl2Done = true;
        }
        else if (levelNumber == 3)
        {
            saveManager.lvl3Done = true;
        }
        else if (levelNumber == 4)
        {
            saveManager.lvl4Done = true;
        }
        else if (levelNumber == 5)
        {
            saveManager.lvl5Done = true;
        }
        else if (levelNumber == 6)
        {
            saveManager.lvl6Done = true;
        }
        else if (levelNumber == 7)
        {
            saveManager.lvl7Done = true;
        }
        else if (levelNumber == 8)
        {
            saveManager.lvl8Done = true;
        }
        else if (levelNumber == 9)
        {
            saveManager.lvl9Done = true;
        }
        else if (levelNumber == 10)
        {
            saveManager.lvl10Done = true;
        }
        else if (levelNumber == 11)
        {
            saveManager.lvl11Done = true;
        }
        else if (levelNumber == 12)
        {
            saveManager.lvl12Done = true;
        }
        else if (levelNumber == 13)
        {
            saveManager.lvl13Done = true;
        }
        else if (levelNumber == 14)
        {
            saveManager.lvl14Done = true;
        }
        else if (levelNumber == 15)
        {
            saveManager.lvl15Done = true;
        }
        else if (levelNumber == 16)
        {
            saveManager.lvl16Done = true;
        }
        else if (levelNumber == 17)
        {
            saveManager.lvl17Done = true;
        }
        else if (levelNumber == 18)
        {
            saveManager.lvl18Done = true;
        }
        else if (levelNumber == 19)
        {
            saveManager.lvl19Done = true;
        }
        else if (levelNumber == 20)
        {
            saveManager.lvl20Done = true;
        }
        else if (levelNumber == 21)
        {
            saveManager.lvl21Done = true;
        }
        else if (levelNumber == 22)
        {
            saveManager.lvl22Done = true;
        }
        else if (levelNumber == 23)
        {
            saveManager.lvl23Done = true;
        }
        else if (levelNumber == 24)
        {
            saveManager.lvl24Done = true;
        }
        else if (levelNumber == 25)
        {
            saveManager.lvl25Done = true;
        }
    }
}
