using UnityEngine;
using UnityEngine.UI;

public class PowerupDisplay : MonoBehaviour
{
    Image powerUpIcon;
    GameObject thePlayer;
    Player player;

    // Start is called before the first frame update
    void Start()
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player"); //Find player object
        player = thePlayer.GetComponent<Player>(); //Get player script

        powerUpIcon = GetComponent<Image>();
        powerUpIcon.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(player.hasPowerup)                       //If player has power up
        {
            powerUpIcon.enabled = true;             //Make power up visible
        }
        else
        {
            powerUpIcon.enabled = false;            //Make not visible
        }
    }
}
