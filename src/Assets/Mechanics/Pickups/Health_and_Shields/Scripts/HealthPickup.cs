using UnityEngine;

public class HealthPickup : MonoBehaviour
{
    private bool healthPack;
    private bool healthPlus;
    private bool ultraHealth;
    private Player thePlayer;
    private GameObject player;
    private int selectPack;

    private int pHealth = 5;
    private int plusHealth = 10;
    private int uHealth = 25;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        thePlayer = player.GetComponent<Player>();
        InitializeHealthPack();
    }

    // Update is called once per frame
    void Update()
    {  }

    //This applies health to the player
    //The player will not be able to have more than their max health
    private void AddHealth()
    {
        //conditional statement based on the typing of the health pack
        if (healthPack && thePlayer.currentHealth < thePlayer.maxHealth)
        {
            thePlayer.currentHealth += pHealth;
        }
        else if (healthPlus && thePlayer.currentHealth < thePlayer.maxHealth)
        {
            thePlayer.currentHealth += plusHealth;
        }
        else if (ultraHealth && thePlayer.currentHealth < thePlayer.maxHealth)
        {
            thePlayer.currentHealth += uHealth;
        }
        //cap on player's health
        if (thePlayer.currentHealth > thePlayer.maxHealth)
        {
            thePlayer.currentHealth = thePlayer.maxHealth;
        }
        //update on the UI for the player's health
        thePlayer.playerHealth.text = "Health: " + thePlayer.currentHealth;
        //destroy object after collision
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        //applies health if the player enters it
        if (other.gameObject.CompareTag("Player"))
        {
            AddHealth();
        }
    }

    //conditional statement for randomized packs
    private void InitializeHealthPack()
    {
        selectPack = Random.Range(0, 3);

        if (selectPack == 0)
        {
            healthPack = true;
        }
        else if  (selectPack ==1)
        {
            healthPlus = true;
        }
        else
        {
        ultraHealth = true;
        }
    }
}
