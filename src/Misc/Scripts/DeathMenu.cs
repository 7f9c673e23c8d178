/*
 * Polls the player's health every frame and shows the death menu once it reaches 0 or below. Its
 * buttons either reload through the player script or load the scene named MainMenu. The Player
 * component is found by tag once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeathMenu : MonoBehaviour
{
    Player playerScript;
    GameObject thePlayer;
    public GameObject deathMenu;
    Text deathText;
    
    // Start is called before the first frame update
    void Start()
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        playerScript = thePlayer.GetComponent<Player>();

        deathMenu.SetActive(false);
        // Passing true finds the Text even though the menu was just deactivated.
        deathText = deathMenu.GetComponentInChildren<Text>(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Re-runs on every frame while health stays at or below 0, keeping the menu visible.
        if(playerScript.currentHealth <= 0)
        {
            deathMenu.SetActive(true);
            deathText.text = "Dead";
        }
    }

    public void RestartLevel()
    {
        playerScript.ReloadScene();
    }

    public void ExitToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
