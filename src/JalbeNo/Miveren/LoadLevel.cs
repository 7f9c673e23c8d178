using System.Collections;                   //Needed for IEnumerator function and WaitForSeconds
using UnityEngine;                          //Needed for UI and Vector components
using UnityEngine.SceneManagement;          //Needed for Scene Management
using TMPro;                                //Needed for TMP text

public class LoadLevel : MonoBehaviour      //Class for loading levels/scenes
{

    [HideInInspector] public int buildIndex;                            //Index value for level being loaded
    public GameObject levelQuestion;                                    //Reference to level question UI window
    [Header("Loading Screen Parent Object")]
    public GameObject loadingScreen;                                    //Parent object for loading screen
    [Header("Percentage Text")]
    public TextMeshProUGUI progressText;                                //Text object for loading percentage
    [Header("Foreground Image to Fade Out")]
    public Animator foregroundAnimator;                                 //Image displayed while loading screen animates
    [Header("Level Name Text Option")]
    public TextMeshProUGUI levelText;                                   //Level text to be displayed
    [Header("Tip Info")]
    public TextMeshProUGUI tipText;                                     //Reference to text object where randomized tip string is to be stored



    void Start()
    {
        levelQuestion.SetActive(false);                                 //Deactivate question window
    }
    public void StartLevel()                                            //Function for accepting to going to a level
    {
        levelQuestion.SetActive(false);                                 //Deactivate question window
        loadingScreen.SetActive(true);                                  //Activate loading screen
        StartCoroutine(LoadAsynchronously(buildIndex));                 //Activate function for loading in a level/scene with buildIndex

        if (buildIndex == 3)                                            //Update level text
        {
            levelText.text = "Trouble with the Trojan's Eh?";       
        }
        if (buildIndex == 4)                                            //Update level text
        {
            levelText.text = "Basic Computation";
        }
        if (buildIndex == 5)                                            //Update level text
        {
            levelText.text = "Operation: Turbulence";
        }
        if (buildIndex == 6)                                            //Update level text
        {
            levelText.text = "Irobo";
        }
        if (buildIndex == 7)                                            //Update level text
        {
            levelText.text = "BladeWay";
        }
        if (buildIndex == 8)                                            //Update level text
        {
            levelText.text = "Assembly Circuit";
        }
        if (buildIndex == 9)                                            //Update level text
        {
            levelText.text = "Into the Brink";
        }
        if (buildIndex == 10)                                           //Update level text
        {
            levelText.text = "Systolis (Survival)";
        }




        int randomTip = Random.Range(1, 13);                            //Random.Range stores a randomized number to randomTip variable (first number is inclusive/second is exclusive)
        if (randomTip == 1)                                             //If randomTip is 1, then tipText shows the first tip
        {
            tipText.text = "Tier 3 Speed Nodes fire two streams of bullets rather than one.";
        }
        if (randomTip == 2)                                             //Repeats the same thing for numbers 2-12
        {
            tipText.text = "Leech Nodes attempt to steal Damon's ship health. Kill them quickly!";
        }
        if (randomTip == 3)
        {
            tipText.text = "T.O.M's name stands for Totally Overpowered Machine.";
        }
        if (randomTip == 4)
        {
            tipText.text = "Spawners across all levels have 250 health.";
        }
        if (randomTip == 5)
        {
            tipText.text = "Damon has heterochromia, or two different eye colors. The idea behind it comes from the game developer Robin who also has this condition.";
        }
        if (randomTip == 6)
        {
            tipText.text = "Enhanced Doom is a more powerful version of Doom Blades, but it costs health per second. Make sure not to keep it active for too long.";
        }
        if (randomTip == 7)
        {
            tipText.text = "Pete the Garage Guy's favorite snack is a Pickle and Mayo Double Cheeseburger.";
        }
        if (randomTip == 8)
        {
            tipText.text = "Key Runners roam the map, kill them to earn a key.";
        }
        if (randomTip == 9)
        {
            tipText.text = "Are you stuck in a level? You can always exit to the HUB and go to the garage to change your skill points.";
        }
        if (randomTip == 10)
        {
            tipText.text = "The BoomBox attempts to knock players off the map if possible.";
        }
        if (randomTip == 11)
        {
            tipText.text = "Do you see a red wall? Shoot at it to break it. Discover them to find secret areas and advance forward.";
        }
        if (randomTip == 12)
        {
            tipText.text = "Power-Ups are a one time usage ability that reward Damon for good investigation skills.";
        }
    }
    public void DontStartLevel()                                        //Function for declining to go to a level
    {
        levelQuestion.SetActive(false);                                 //Deactivate question window
    }

    [TextArea] public string ClassNotes = "For a loading screen call the Async method with the desired build index. Reference this class and call LoadLevelAsync function when player clicks the button. See the mode selection canvas Survival button OnClick() field.";    //Notes about class for other developers


    IEnumerator LoadAsynchronously(int sceneIndex)  //Function for loading screen
    {
        loadingScreen.SetActive(true);              //Activate loading screen

        Debug.Log("wait" + foregroundAnimator.GetCurrentAnimatorStateInfo(0).length);       //Used for waiting for the foreground image animate before it's corresponding animation stops
        yield return new WaitForSeconds(foregroundAnimator.GetCurrentAnimatorStateInfo(0).length * 0.8f);       //Wait for a bit
        foregroundAnimator.SetBool("_IdleAnim", true);          //Activate play hold animation on foreground image (_IdleAnim is a parameter name you see in the editor with factory asset connection)
        yield return new WaitForEndOfFrame();                   //Wait for a frame
        yield return new WaitForSeconds(3f);                    //Wait for 3 seconds to see the foreground idle animation


        var operation = SceneManager.LoadSceneAsync(buildIndex);     //Load scene with corresponding build index
        while (!operation.isDone)                                   //While loading scene
        {
            float progress = Mathf.Clamp01(operation.progress / 0.9f);  //Get the current Progress/0.9f
            progressText.text = progress * 100f + "%";                  //Show the loading percentage

            yield return new WaitForEndOfFrame();                   //Wait end a frame
        }

        StopCoroutine(LoadAsynchronously(buildIndex));              //Stop loading screen after scene is done loading
    }
}
