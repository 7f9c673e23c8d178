/*
 * Shows a loading screen while a scene loads in the background by build index. LoadLevelASync is
 * the entry point. It starts the LoadAsynchronously coroutine, sets the title text from a fixed
 * index-to-name table, and picks one of fifteen random tips. The coroutine turns the screen on and
 * waits five seconds. It then starts the async scene load and copies its progress into the slider
 * and percentage text every frame until Unity reports the load done.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadingScreen : MonoBehaviour
{
    /// <summary>
    /// Only shown in the Inspector; no code here reads this string.
    /// </summary>
    [TextArea]
    public string ClassNotes = "For a loading screen call the Async method with the desired build index. Reference " +
        "this class and call LoadLevelAsync function when player clicks the button. See the mode selection canvas " +
        "Survival button OnClick() field.";

    [Header("Loading Screen Parent Object")]
    public GameObject loadingScreen;

    [Header("Loading Bar Slider")]
    public Slider LoadingBar;

    [Header("Percentage Text")]
    public TextMeshProUGUI progressText;

    /// <summary>
    /// Switched on together with loadingScreen when loading begins; no code here turns it off
    /// again.
    /// </summary>
    [Header("Foreground Image to Fade Out")]
    public GameObject foregroundAnimator;

    [Header("Level Name Text Option")]
    public TextMeshProUGUI levelText;

    [Header("Tip Info")]
    public TextMeshProUGUI tipText;

    /// <summary>
    /// StartCoroutine runs LoadAsynchronously up to its first yield before returning. The screen
    /// objects are therefore already active when the title and tip are written below, and both
    /// texts are set in the same frame, before the screen is first drawn.
    /// </summary>
    public void LoadLevelASync(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));

        // Each branch checks one build index. Indexes with no branch, such as 11 or anything below
        // 3, leave levelText holding its previous text. Indexes 10 and 27 both show the same
        // survival title.
        if(sceneIndex == 3)
        {
            levelText.text = "Circuit System";
        }

        if (sceneIndex == 4)
        {
            levelText.text = "Solid State" ;
        }

        if (sceneIndex == 5)
        {
            levelText.text = "Operation: Turbulence";
        }

        if (sceneIndex == 6)
        {
            levelText.text = "Bit Cache";
        }

        if (sceneIndex == 7)
        {
            levelText.text = "BladeWay";
        }

        if (sceneIndex == 8)
        {
            levelText.text = "Assembly Circuit";
        }

        if (sceneIndex == 9)
        {
            levelText.text = "Toxic Drive";
        }

        if (sceneIndex == 10)
        {
            levelText.text = "Systolis (Survival)";
        }

        if (sceneIndex == 12)
        {
            levelText.text = "Split Stream";
        }

        if (sceneIndex == 13)
        {
            levelText.text = "Generator Room";
        }

        if (sceneIndex == 14)
        {
            levelText.text = "Operation: Trojan";
        }

        if (sceneIndex == 15)
        {
            levelText.text = "Breakout!";
        }

        if (sceneIndex == 16)
        {
            levelText.text = "Data Packet";
        }

        if (sceneIndex == 17)
        {
            levelText.text = "Compression Layer";
        }

        if (sceneIndex == 18)
        {
            levelText.text = "Synapse Loop";
        }

        if (sceneIndex == 19)
        {
            levelText.text = "Operation: Blue Screen";
        }

        if (sceneIndex == 20)
        {
            levelText.text = "Node Network";
        }

        if (sceneIndex == 21)
        {
            levelText.text = "Operation: Quarantine";
        }

        if (sceneIndex == 22)
        {
            levelText.text = "Gauntlet Chamber";
        }

        if (sceneIndex == 23)
        {
            levelText.text = "Ruby Terminal";
        }

        if (sceneIndex == 24)
        {
            levelText.text = "Graphical Link";
        }

        if (sceneIndex == 25)
        {
            levelText.text = "Fire Wire";
        }

        if (sceneIndex == 26)
        {
            levelText.text = "Operation: Totally Overpowered Machine";
        }

        if (sceneIndex == 27)
        {
            levelText.text = "Systolis (Survival)";
        }

        // Random.Range with int arguments excludes the maximum, so num is 1 to 15. Each of the
        // fifteen tips below has a one in fifteen chance, and every value matches exactly one
        // branch.
        int num = Random.Range(1, 16);
        if (num == 1)
        {
            tipText.text = "Tier 3 Speed Nodes fire two streams of bullets rather than one.";
        }

        if (num == 2)
        {
            tipText.text = "Leech Nodes attempt to steal Damon's ship health. Kill them quickly!";
        }

        if (num == 3)
        {
            tipText.text = "T.O.M's name stands for Totally Overpowered Machine.";
        }

        if (num == 4)
        {
            tipText.text = "Spawners across all levels have 250 health.";
        }

        if (num == 5)
        {
            tipText.text = "Damon has heterochromia, or two different eye colors. The idea behind it comes from the game developer RQ who also has this condition.";
        }

        if (num == 6)
        {
            tipText.text = "Enhanced Doom is a more powerful version of Doom Blades, but it costs health per second. Make sure not to keep it active for too long.";
        }

        if (num == 7)
        {
            tipText.text = "Pete the Garage Guy's favorite snack is Pickle and Mayo Double Cheeseburger.";
        }

        if (num == 8)
        {
            tipText.text = "Key Runners roam the map, kill them to earn a key.";
        }

        if (num == 9)
        {
            tipText.text = "Are you stuck in a level? You can always exit to the HUB and go to the garage to change your skill points.";
        }

        if (num == 10)
        {
            tipText.text = "The BoomBox attempts to knock players off the map if possible.";
        }

        if (num == 11)
        {
            tipText.text = "Do you see a red wall? Shoot at it to break it. Discover them to find secret areas and advance forward.";
        }

        if (num == 12)
        {
            tipText.text = "Power-Ups are a one time usage ability that reward Damon for good investigation skills.";
        }

        if (num == 13)
        {
            tipText.text = "Node Health, Generator Health, and Spawner Health increases each time you complete a level.";
        }

        if (num == 14)
        {
            tipText.text = "Scrapped Level Names: Floppy Cache, Trojan Station and Condensed Junction";
        }

        if (num == 15)
        {
            tipText.text = "The first level created was Operation: Trojan, the second? Operation: Turbulence.";
        }
        
    }

    public IEnumerator LoadAsynchronously (int sceneIndex)
    {
        // Both objects are activated before the wait, so the screen is visible for the whole
        // delay.
        loadingScreen.SetActive(true);
        foregroundAnimator.gameObject.SetActive(true);
        
        // WaitForSeconds counts scaled time, so this five-second pause would not end while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(5);

        // allowSceneActivation stays at its default of true, so the new scene replaces the current
        // one as soon as it is ready.
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while(!operation.isDone)
        {
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // stretches that range to 0–1. For example, 0.45 becomes 0.5 and shows 50%. Clamp01
            // keeps the value from going above 1.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            LoadingBar.value = progress;
            progressText.text = progress * 100f + "%";
            // Yielding once per frame refreshes the bar and text every frame while the load runs.
            yield return new WaitForEndOfFrame();
        }
        StopCoroutine(LoadAsynchronously(sceneIndex));
    }
}
