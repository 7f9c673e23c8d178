/*
 * Holds the survival currency and kill count. Enemy death and hit events add currencyPerKill or
 * currencyPerHit to the balance. Each reward refreshes UIManager's currency text and shows a
 * pop-up through SurvScoreChange. Spending goes through DecreaseCurrency or SetCurrency.
 */
using UnityEngine;

public class SurvStatsManager : MonoBehaviour
{
    [SerializeField] private float currency;
    public float currencyPerKill;
    public float currencyPerHit;

    public float totalEnemiesKilled;

    public UIManager uiManager;
    public SurvScoreChange survScoreChange;

    void Start()
    {
        GameEvents.current.OnSurvivalEnemyDeath += OnEnemyDeath;
        GameEvents.current.OnSurvivalEnemyHit += OnEnemyHit;

        if (uiManager == null)
        {
            Debug.LogError("UI Manager is not referenced in the inspector");
        }
    }

    public void OnEnemyDeath()
    {
        // Events still arrive while this object is inactive, so rewards are skipped then.
        if (gameObject.activeInHierarchy == true)
        {
            totalEnemiesKilled++;
            // The stored currency is passed as the base: 100 with currencyPerKill 25 becomes 125
            // and shows +25.
            AddCurrency(currency, currencyPerKill);
            uiManager.OnEnemyDeath();
        }
    }

    public void OnEnemyHit()
    {
        if (gameObject.activeInHierarchy == true)
        {
            AddCurrency(currency, currencyPerHit);
            uiManager.OnEnemyHit();
        }
    }

    /// <summary>
    /// Sets the current currency value and updates the ui
    /// </summary>
    /// <param name="current"></param>
    /// <param name="cost"></param>
    public void SetCurrency(float current, float cost)
    {
        // Works like DecreaseCurrency but shows no pop-up. The result is current minus cost, so
        // callers must pass the present balance.
        float newCurrency = current - cost;

        currency = newCurrency;
        uiManager.UpdateCurrency(newCurrency);
    }

    /// <summary>
    /// Add and Decrease overwrite currency with current plus or minus amount instead of adjusting
    /// the field. Passing anything other than GetCurrency() therefore sets a balance unrelated to
    /// the old one.
    /// </summary>
    public void AddCurrency(float current, float amount)
    {
        float newCurrency = current + amount;

        currency = newCurrency;
        uiManager.UpdateCurrency(newCurrency);
        survScoreChange.Increase_Score(amount);
    }

    public void DecreaseCurrency(float current, float amount)
    {
        float newCurrency = current - amount;

        currency = newCurrency;
        uiManager.UpdateCurrency(newCurrency);
        survScoreChange.Decrease_Score(amount);
    }

    public float GetCurrency() { return currency; }
}
