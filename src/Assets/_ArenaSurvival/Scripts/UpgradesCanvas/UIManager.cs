/*
 * Survival HUD showing currency, the round counter and the purchase prompt. Start subscribes
 * DisplayUI and DisableUI to the purchase UI events and writes the starting currency and Round 1.
 * It then shows the intro screen with Time.timeScale set to 0. Anything timed in scaled time waits
 * until SetTimeScale is called with a nonzero value.
 */
using UnityEngine;
using TMPro;

public class UIManager : MonoBehaviour
{
    public TextMeshProUGUI currency;
    public SurvStatsManager statsManager;
    public LevelManager levelManger;

    [Header("UICostPromts")]
    public GameObject PurchasableUIPrompt;

    public TextMeshProUGUI roundCounter;

    public GameObject IntroScreen;

    // Start is called before the first frame update
    void Start()
    {
        GameEvents.current.OnDisplayPurchaseUI += DisplayUI;
        GameEvents.current.OnDisablePurchaseUI += DisableUI;

        currency.text = statsManager.GetCurrency().ToString();
        roundCounter.text = "Round 1";

        IntroScreen.SetActive(true);
        SetTimeScale(0);
    }

    public void DisplayUI(string text)
    {
        PurchasableUIPrompt.SetActive(true);
        // The prompt object itself must carry the TextMeshProUGUI component.
        PurchasableUIPrompt.GetComponent<TextMeshProUGUI>().text = text;

    }

    public void DisableUI()
    {
        PurchasableUIPrompt.SetActive(false);
    }

    public void SetTimeScale(float value)
    {
        Time.timeScale = value;
    }

    /// <summary>
    /// The parameter hides the component's own gameObject, so only the object passed in is
    /// deactivated.
    /// </summary>
    public void Deactivate(GameObject gameObject)
    {
        Debug.Log("Deactivate");
        gameObject.SetActive(false);
    }

    public void OnEnemyDeath()
    {
        // The null checks let this run even when references are unset; UpdateCurrency has no such
        // check.
        if(currency != null && statsManager != null)
        {
            currency.text = statsManager.GetCurrency().ToString();
        }
    }

    public void OnEnemyHit()
    {
        if (currency != null && statsManager != null)
        {
            currency.text = statsManager.GetCurrency().ToString();
        }
    }

    public void IncreaseRoundUI()
    {
        roundCounter.gameObject.GetComponent<Animator>().SetTrigger("OnLevelUp");
        // Reads the level from LevelManager.current, not from the levelManger field.
        roundCounter.text = "Round " + LevelManager.current.currentLevel.ToString();
    }

    /// <summary>
    /// Shows the value passed in, which SurvStatsManager has already stored.
    /// </summary>
    public void UpdateCurrency(float value)
    {
        currency.text = value.ToString();
    }

    public void AnimateUIValue()
    {
       
    }
}
