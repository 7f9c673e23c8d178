/*
 * Keeps the player's material and child light colours matched to the saved skin choice. In the
 * main menu, the first instance becomes the shared static one and survives scene loads. In
 * gameplay scenes, Update re-reads the player, its renderer and lights, and the SaveGame object
 * through GetPlayerInfo whenever the scene changes or the player's controls are locked, then
 * applies the red or blue skin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class SkinManager : MonoBehaviour
{
    public Material[] playerSkins;

    [HideInInspector]
    public Light[] theLights;

    private GameObject thePlayer;
    Player playerScript;
    Renderer playerRend;
    private SaveGame saveManager;
    [HideInInspector]
    public bool updateCalled;

    private string sceneName;


    /// <summary>
    /// Assigned only by Start in the MainMenu scene; an instance that starts in any other scene
    /// leaves it untouched.
    /// </summary>
    public static SkinManager instance;
    // Start is called before the first frame update
    void Start()
    {

        if(SceneManager.GetActiveScene().name == "MainMenu")
        {
            //needs to be created first
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            sceneName = SceneManager.GetActiveScene().name;
            playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // No skin is applied in these two scenes, so no player lookup is attempted there.
        if (SceneManager.GetActiveScene().name == "MainMenu" || SceneManager.GetActiveScene().name == "DemoEnd")
        {
            return;
        }

        // Clearing updateCalled forces a fresh lookup, because the cached player, renderer and
        // lights belong to the previous scene. While controls stay locked, the lookup and
        // recolouring repeat every frame.
        if(sceneName != SceneManager.GetActiveScene().name)
        {
            sceneName = SceneManager.GetActiveScene().name;
            updateCalled = false;
        }
        else if (playerScript.lockControls)
        {
            updateCalled = false;
        }

        //set the skin and lights depending on the stored saved skin
        if (!updateCalled)
        {
            GetPlayerInfo();



            // Red wins if both flags are set: it uses playerSkins[0] and pure red lights (255, 0,
            // 0). If neither flag is set, nothing changes.
            if (saveManager.redSkin)
            {
                playerRend.material = playerSkins[0];

                for(int i = 0; i < theLights.Length; i++)
                {
                    theLights[i].color = new Color32(255, 0, 0, 255);
                }
            }
            else if(saveManager.blueSkin)
            {
                playerRend.material = playerSkins[1];

                for (int i = 0; i < theLights.Length; i++)
                {
                    theLights[i].color = new Color32(0, 0, 255, 255);
                }
            }
        }
    }

    /// <summary>
    /// Recolours only the lights, using the saveManager and theLights cached by the last
    /// GetPlayerInfo call, so that call must have run first.
    /// </summary>
    public void ChangePlayerLights()
    {
        if (saveManager.redSkin)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 0, 0, 255);
            }
        }
        else if (saveManager.blueSkin)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(0, 0, 255, 255);
            }
        }
    }

    public void GetPlayerInfo()
    {
        updateCalled = true;
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        playerScript = thePlayer.GetComponent<Player>();
        playerRend = thePlayer.GetComponent<Renderer>();
        saveManager = FindObjectOfType<SaveGame>();
        theLights = thePlayer.GetComponentsInChildren<Light>();
    }
}
