/*
 * Drives survival-mode enemy spawning. Awake turns each level bracket's SpawnChance weights into a
 * pool of enemy names. Each frame, once the global cooldown has passed and spawning is not
 * suspended, Update gathers spawners in RoomLogic's current room and its unlocked adjacent rooms.
 * It then picks one at random and starts its SurvivalSpawn coroutine with a name drawn from the
 * current level's pool. Spawning stops for the round when the spawn count reaches LevelManager's
 * kill target. A level-up resets that count, shortens the cooldown and pauses spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpawnChance
{
    public int shell;
    public int speed;
    public int tank;
    public int pulse;
    public int split;
}

[System.Serializable]
public class Room
{
    public string RoomName;
    public int ThisRoomID;
    public bool isUnlocked;
    public List<GameObject> RoomSpawners;
    public List<AdjectentRoom> AdjacentRooms;
    public List<AdjectentRoom> GetAdjRooms() { return AdjacentRooms; }
}

[System.Serializable]
public class AdjectentRoom
{
    public string LinkName;
    public int LinkedRoomID;
}

public class SpawnManager : MonoBehaviour
{

    public List<Room> AllRoomsInLevel;


     [Header("Cooldowns")]
     public float spawnGlobalCD;
     public float spawnDelayBetweenRounds;
     public LevelManager levelManager;
     public RoomLogic roomLogic;
     /// <summary>
     /// Raised only by OnEnemySpawned and zeroed on level-up; TrySpawnEnemy stops once this reaches
     /// the kill target.
     /// </summary>
     public float currentEnemiesSpawnedThisRound;

    [Header("Edit Spawn Chances")]
    public SpawnChance LevelsOneToFive;
    public SpawnChance LevelsSixToTen;
    public SpawnChance LevelsElevenToFifteen;
    public SpawnChance LevelsSixteenToTwenty;
    public SpawnChance TwentyAndAbove;
    
    float spawnGCDTimer;
    
    /// <summary>
    /// Filled in Awake. A pool left empty by all-zero weights can't be drawn from, so each bracket
    /// needs at least one positive weight.
    /// </summary>
    List<string> RNGLevel_1_5;
    List<string> RNGLevel_6_10;
    List<string> RNGLevel_11_15;
    List<string> RNGLevel_16_20;
    List<string> RNGLevel_21_plus;

    public GlobalSpawningStatus globalSpawningStatus;
    public enum GlobalSpawningStatus { Active, Suspended}

    void Awake()
    {
        currentEnemiesSpawnedThisRound = 0;

        RNGLevel_1_5  = new List<string>();
        RNGLevel_6_10 = new List<string>();
        RNGLevel_11_15 =new List<string>();
        RNGLevel_16_20 =new List<string>();
        RNGLevel_21_plus = new List<string>();

        FillRNGList(ref LevelsOneToFive, ref RNGLevel_1_5);
        FillRNGList(ref LevelsSixToTen, ref RNGLevel_6_10);
        FillRNGList(ref LevelsElevenToFifteen, ref RNGLevel_11_15);
        FillRNGList(ref LevelsSixteenToTwenty, ref RNGLevel_16_20);
        FillRNGList(ref TwentyAndAbove, ref RNGLevel_21_plus);

    }

    // Start is called before the first frame update
    void Start()
    {

        GameEvents.current.OnLevelUp += OnLevelUp;
        GameEvents.current.OnSpawnedEnemy += OnEnemySpawned;

        // Holds spawning suspended for the first eight seconds.
        StartCoroutine(DelaySpawns(8));

    }

    // Update is called once per frame
    void Update()
    {
        

        spawnGCDTimer += Time.deltaTime;
        // The timer keeps growing while spawning is suspended, so the first frame after resuming
        // spawns at once if the cooldown has already passed.
        if (spawnGCDTimer > spawnGlobalCD && CanSpawn() == true)
        {
            // currentRoomID must match a room in AllRoomsInLevel; otherwise GetRoom returns null
            // and ViableSpawners throws.
            TrySpawnEnemy(GetRoom(roomLogic.currentRoomID));

            // Reset even when TrySpawnEnemy spawned nothing because the round's quota was met.
            spawnGCDTimer = 0;
        }
      
            
    }

    /// <summary>
    /// Linear search that returns the first room with the ID, or null when none matches.
    /// </summary>
    public Room GetRoom(int id)
    {
        foreach(Room rm in AllRoomsInLevel)
        {
            if (rm.ThisRoomID == id) return rm;
        }
        return null;
    }

    /// <summary>
    /// Unknown IDs count as locked.
    /// </summary>
    public bool IsRoomUnlocked(int id) 
    {
        foreach(Room rm in AllRoomsInLevel)
        {
            if (rm.ThisRoomID == id) return rm.isUnlocked;
        }

        Debug.Log("shouldnt return here");
        return false;
    }

    /// <summary>
    /// Collects spawners from unlocked adjacent rooms first, then every spawner of the given room,
    /// whose own isUnlocked is not checked. A spawner that appears in two lists is added twice and
    /// becomes twice as likely to be picked.
    /// </summary>
    public List<GameObject> ViableSpawners(Room Room)
    {
        if(Room == null)
        {
            throw new System.ArgumentNullException("Passed Room Was Null");
        }

        Debug.Log(Room.RoomName);
        List<GameObject> TempListOfSpawners = new List<GameObject>();

        foreach (AdjectentRoom Adjacent in Room.AdjacentRooms)
        {
            
            Debug.Log("BoolChecks: " + Adjacent.LinkName + IsRoomUnlocked(Adjacent.LinkedRoomID));
            if (IsRoomUnlocked(Adjacent.LinkedRoomID))
            {
                
                // IsRoomUnlocked returned true, so the ID exists and GetRoom is not null here.
                for (int i = 0; i < GetRoom(Adjacent.LinkedRoomID).RoomSpawners.Count; i++)
                {
                    TempListOfSpawners.Add(GetRoom(Adjacent.LinkedRoomID).RoomSpawners[i]);
                }
            }
        }

        foreach(GameObject spawner in Room.RoomSpawners) { TempListOfSpawners.Add(spawner); }

        foreach (GameObject spawner in TempListOfSpawners)
            Debug.Log(spawner.name);

        return TempListOfSpawners;
    }

    /// <summary>
    /// The cooldown drops by 0.01 per level-up while it is above 0.15; starting from 0.30, it
    /// reaches that floor after about fifteen level-ups.
    /// </summary>
    void OnLevelUp()
    {
        currentEnemiesSpawnedThisRound = 0;

        if(spawnGlobalCD > 0.15f)
            spawnGlobalCD -= 0.01f;
        StartCoroutine(SpawnDelayBetweenRounds());
    }

    void OnEnemySpawned()
    {
        currentEnemiesSpawnedThisRound++;
    }


    /// <summary>
    /// Appends to the list rather than replacing it, in the order shell, speed, split, tank, pulse.
    /// A zero or negative weight adds nothing.
    /// </summary>
    public void FillRNGList(ref SpawnChance chances, ref List<string> list)
    {
        for (int i = 0; i < chances.shell; i++) { list.Add("Shell"); }
        for (int i = 0; i < chances.speed; i++) { list.Add("Speed"); }
        for (int i = 0; i < chances.split; i++) { list.Add("Split"); }
        for (int i = 0; i < chances.tank; i++) { list.Add("Tank"); }
        for (int i = 0; i < chances.pulse; i++) { list.Add("Pulse"); }

    }




    /// <summary>
    /// Both delay coroutines write the same status, so if they overlap, the first to finish resumes
    /// spawning.
    /// </summary>
    IEnumerator SpawnDelayBetweenRounds()
    {
        globalSpawningStatus = GlobalSpawningStatus.Suspended;
        yield return new WaitForSeconds(spawnDelayBetweenRounds);
        globalSpawningStatus = GlobalSpawningStatus.Active;
        yield return null;
    }
    IEnumerator DelaySpawns(float seconds)
    {
        globalSpawningStatus = GlobalSpawningStatus.Suspended;
        yield return new WaitForSeconds(seconds);
        globalSpawningStatus = GlobalSpawningStatus.Active;
        yield return null;
    }

    public bool CanSpawn()
    {
        if (globalSpawningStatus == GlobalSpawningStatus.Suspended)
            return false;
        else return true;
    }

    /// <summary>
    /// Picks the pool by level bracket. For example, level 12 draws from RNGLevel_11_15, and any
    /// level of 5 or less, including 0, uses the first pool.
    /// </summary>
    public string PickEnemyToSpawn()
    {
         float lvlCount = levelManager.currentLevel;

         if (lvlCount <= 5) { return RNGLevel_1_5[Random.Range(0, RNGLevel_1_5.Count)]; }
         if (lvlCount >= 6 && lvlCount <= 10) { return RNGLevel_6_10[Random.Range(0, RNGLevel_6_10.Count)]; }
         if (lvlCount >= 11 && lvlCount <= 15) { return RNGLevel_11_15[Random.Range(0, RNGLevel_11_15.Count)]; }
         if (lvlCount >= 16 && lvlCount <= 20) { return RNGLevel_16_20[Random.Range(0, RNGLevel_16_20.Count)]; }
         if (lvlCount >= 21) { return RNGLevel_21_plus[Random.Range(0, RNGLevel_21_plus.Count)]; }

         return null;
    }

    /// <summary>
    /// Uniform pick. The int Random.Range excludes Count, so every index is reachable, and the list
    /// must not be empty.
    /// </summary>
    public GameObject PickSpawner(List<GameObject> spawnerList)
    {
        Debug.Log("Picking Spawn, Count: " + spawnerList.Count);
        int random = Random.Range(0, spawnerList.Count);
        GameObject thisSpawn = spawnerList[random];
        Debug.Log("Picking SpawnDone");
        return thisSpawn;
    }

    public void TrySpawnEnemy(Room room)
    {
        if (levelManager.GetEnemiesToKill() > currentEnemiesSpawnedThisRound)
        {
            GameObject spawnerToUse = PickSpawner(ViableSpawners(room));
            
            // Starts the coroutine by name on the spawner's EnemySpawner, with the chosen enemy
            // name as its argument. The spawn count is not raised here but through OnEnemySpawned.
            if (spawnerToUse != null)
                spawnerToUse.GetComponent<EnemySpawner>().StartCoroutine("SurvivalSpawn", PickEnemyToSpawn());
        }
    }

}
