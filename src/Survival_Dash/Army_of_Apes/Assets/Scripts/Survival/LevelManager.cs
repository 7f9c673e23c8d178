/*
 * Tracks survival rounds by comparing kills counted from SurvivalEnemyDeath events with the
 * round's target. Once the target is met and no Tier1-tagged object remains, Update raises
 * LevelUp, and the handler here advances the level and sets the next target. Handlers are attached
 * in Start, after GameEvents has its instance.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [Header("Navigation")]
    public UnityEngine.AI.NavMeshSurface navMesh;
    public static LevelManager current;

    public bool RoomAOpen;
    public bool RoomBOpen;
    public bool RoomCOpen;
    public bool RoomDOpen;
    public bool RoomEOpen;
    public bool RoomFOpen;
    public bool RoomGOpen;
    public bool RoomHOpen;
    public bool RoomIOpen;
    public bool RoomJOpen;
    public bool RoomKOpen;
    public bool RoomLOpen;

    // How many rounds deep are we?
    public float currentLevel;

    //New value to limit total enemies remaining
    private float totalEnemiesToKill = -1;

    public MobCountManagement mobCountManagement;
    public UIManager uIManager;

    private void Awake()
    {
        currentLevel = 1;
        current = this;
    }

    void Start()
    {
        RoomAOpen = true;

        totalEnemiesToKill = mobCountManagement.INITEnemiesToSpawn;

        // Initialize MCM
        mobCountManagement.CurLevelKills = 0;
        mobCountManagement.enemiesRemaining = totalEnemiesToKill;

        GameEvents.current.OnLevelUp += OnLevelUp;
        GameEvents.current.OnSurvivalEnemyDeath += OnEnemyDeath;
        GameEvents.current.OnSpawnedEnemy += OnEnemySpawn;
    }

    void Update()
    {
        // The -1 starting value keeps this from firing before Start sets a target. OnLevelUp
        // resets the kill count synchronously, so one frame raises LevelUp only once.
        if (mobCountManagement.CurLevelKills >= totalEnemiesToKill && totalEnemiesToKill != -1 && GameObject.FindWithTag("Tier1") == null)
        {
            GameEvents.current.LevelUp();
        }

    }

    void OnEnemyDeath()
    {
        mobCountManagement.enemiesRemaining -= 1;
        mobCountManagement.CurLevelKills += 1;
    }
    void OnLevelUp()
    {
        currentLevel += 1;
        mobCountManagement.CurLevelKills = 0;
        // Uses the level after the increment. With 10 initial enemies and 5 more per round, level
        // 1 needs 10, level 2 needs 20 and level 3 needs 25.
        totalEnemiesToKill = mobCountManagement.INITEnemiesToSpawn + mobCountManagement.moreEnemiesPerRound * currentLevel;
        mobCountManagement.enemiesRemaining = totalEnemiesToKill;

        uIManager.IncreaseRoundUI();
    }

    void OnEnemySpawn()
    {
    }

    public float GetEnemiesToKill()
    {
        return totalEnemiesToKill;
    }
}
