/*
 * Keeps the quest title and details hidden until something enters this trigger. On entry, it shows
 * them with objective text picked by the active scene's build index.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class DisplayActiveObjective : MonoBehaviour
{
    public TextMeshProUGUI titleQuest;
    public TextMeshProUGUI questDetails;
    
    void Start()
    {
        titleQuest.enabled = false;
        questDetails.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any collider can cause this, not only the player. The build indices 3, 5, 6 and 7 map to
        // the Level1, Level3, Level4 and Level5 texts, and any other index leaves both texts
        // hidden.
        if(SceneManager.GetActiveScene().buildIndex == 3)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level1";
        }
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level3";
        }
        if (SceneManager.GetActiveScene().buildIndex == 6)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level4";
        }
        if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level5";
        }
    }
}
