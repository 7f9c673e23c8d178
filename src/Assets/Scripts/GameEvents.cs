/*
 * Central event hub reached through a static instance. Each event is paired with a method that
 * raises it, so a publisher calls the method and any subscriber gets the callback without a direct
 * reference. Raising an event with no subscribers does nothing because of the null-conditional
 * invoke. Listeners here, such as StateManager and LevelManager, subscribe in Start and rely on
 * Awake having set the instance first.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; other classes read it to subscribe and to raise events.
    /// </summary>
    public static GameEvents current;

    private void Awake()
    {
        // Unity's == treats a destroyed object as null, so after the previous holder is destroyed
        // a new instance takes over.
        if(current == null)
        {
            current = this;
        }
        else if (current != this)
        {
            // A duplicate hub removes its whole GameObject, leaving one set of events.
            Destroy(gameObject);
        }
    }

    #region Spawners

    public event System.Action OnCancelAllSpawning;
    public void CancelAllSpawning()
    {
        OnCancelAllSpawning?.Invoke();
    }

    #endregion
    #region Dialogue System Async Events
    /// <summary>
    /// Carries the conversation that finished, so listeners can tell which dialogue ended.
    /// </summary>
    public event System.Action<ConversationData> OnEndDialogueEvent;
    public void EndDialogueEvent(ConversationData Convorsation)
    {
        OnEndDialogueEvent?.Invoke(Convorsation);
    }
    public event System.Action OnEnemyDeath;
    public void EnemyDeath()
    {
        OnEnemyDeath?.Invoke();
    }
    public event System.Action<bool> OnCinematicEventBool;
    public void CinematicEventBool(bool state)
    {
        OnCinematicEventBool?.Invoke(state);
    }
    public event System.Action OnKillAllEnemies;
    public void KillAllEnemies()
    {
        OnKillAllEnemies?.Invoke();
    }

    public event System.Action OnAdvanceDialogue;
    public void AdvanceDialogueEvent()
    {
        OnAdvanceDialogue?.Invoke();
    }

    /// <summary>
    /// The int is passed through unchanged; listeners decide which room it names.
    /// </summary>
    public event System.Action<int> OnSurviveInRoom;
    public void SurviveInRoom(int id)
    {
        OnSurviveInRoom?.Invoke(id);
    }

    public event System.Action OnAutoAdvanceDialogue;
    public void AutoAdvanceDialogueEvent()
    {
        OnAutoAdvanceDialogue?.Invoke();
    }

    public event System.Action OnLockPlayerControls;
    public void LockPlayerControls()
    {
        OnLockPlayerControls?.Invoke();
    }

    public event System.Action OnUnlockPlayerControls;
    public void UnlockPlayerControls()
    {
        OnUnlockPlayerControls?.Invoke();
    }

    public event System.Action<ConversationData> OnTriggerConversation;
    public void TriggerConvorsation(ConversationData convorsation)
    {
        OnTriggerConversation?.Invoke(convorsation);
    }
    #endregion
    /// <summary>
    /// Works like OnLevelUp, but also passes the level value to listeners.
    /// </summary>
    public event System.Action<float> OnLevelUpWithLevel;
    public void LevelUpithLevel(float curLevel)
    {
        OnLevelUpWithLevel?.Invoke(curLevel);
    }
    public event System.Action OnLevelUp;
    public void LevelUp()
    {
        OnLevelUp?.Invoke();
    }

    #region Cinematic Events

    public event System.Action OnNukePickup;
    public void NukePickup()
    {
        OnNukePickup?.Invoke();
    }

    #endregion
    #region Survival Events
    public event System.Action OnOpenSurvDoor;
    public void OpenSurvDoor()
    {
        OnOpenSurvDoor?.Invoke();
    }

    public event System.Action OnBuyBuff;
    public void BuyBuff()
    {
        OnBuyBuff?.Invoke();
    }

    /// <summary>
    /// StateManager starts its mystery box sequence from this event.
    /// </summary>
    public event System.Action OnBuyMysteryBox;
    public void BuyMysteryBox()
    {
        OnBuyMysteryBox?.Invoke();
    }

    /// <summary>
    /// StateManager sends its swap prompt text through this event and later raises
    /// OnDisablePurchaseUI.
    /// </summary>
    public event System.Action<string> OnDisplayPurchaseUI;
    public void DisplayPurchaseUI(string text)
    {
        OnDisplayPurchaseUI?.Invoke(text);
    }

    public event System.Action OnDisablePurchaseUI;
    public void DisablePurchaseUI()
    {
        OnDisablePurchaseUI?.Invoke();
    }

    /// <summary>
    /// StateManager resets the mystery box to Idle when this is raised.
    /// </summary>
    public event System.Action OnReloadScene;
    public void ReloadScene()
    {
        OnReloadScene?.Invoke();
    }

    /// <summary>
    /// LevelManager counts a kill toward the current round each time this is raised.
    /// </summary>
    public event System.Action OnSurvivalEnemyDeath;
    public void SurvivalEnemyDeath()
    {
        OnSurvivalEnemyDeath?.Invoke();
    }

    public event System.Action OnSurvivalEnemyHit;
    public void SurvivalEnemyHit()
    {
        OnSurvivalEnemyHit?.Invoke();
    }

    public event System.Action OnPlayerDamaged;
    public void PlayerDamaged()
    {
        OnPlayerDamaged?.Invoke();
    }

    public event System.Action OnRevivalPerkPurchase;
    public void RevivalPerkPurchase()
    {
        OnRevivalPerkPurchase?.Invoke();
    }

    public event System.Action OnRoundComplete;
    public void RoundComplete()
    {
        OnRoundComplete?.Invoke();
    }

    public event System.Action OnSpawnedEnemy;
    public void SpawnedEnemy()
    {
        OnSpawnedEnemy?.Invoke();
    }
 


    #endregion
    #region Boss
    public event System.Action<bool> OnSetPlayerInvincibleEvent;
    public void SetPlayerInvincibleEvent(bool state)
    {
        OnSetPlayerInvincibleEvent?.Invoke(state);
    }

    public event System.Action OnTriggerAnimation;
    public void TriggerAnimation()
    {
        OnTriggerAnimation?.Invoke();
    }


    #endregion

}
