/*
 * Keeps three save slots of player progress, each held as a Stats object and written to its own
 * JSON file under the persistent data path. A SaveGame component's saveSlot1, saveSlot2 and
 * saveSlot3 flags are the shared state that selects a slot: SaveItemInfo and LoadSave use the file
 * of the first set flag in order 1, 2, 3, while SaveToFile, LoadFile and the ...ToFile methods act
 * on every slot whose flag is set. Saving copies the Player and Skills components, the skin and
 * SaveGame's level flags into Stats and serializes them with JsonUtility. Loading deserializes a
 * slot, resets Player's base stats and reapplies each unlocked tier bonus. Update counts play time
 * in gameplay scenes, and kill counters are written to disk on every increment.
 */
using UnityEngine;
using System.IO;
using TMPro;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class JsonStatsManager : MonoBehaviour
{
    /// <summary>
    /// In-memory copy of slot 1. LoadSave assigns a new Stats to these fields through ref, so a
    /// reference taken before a load keeps pointing at the old object.
    /// </summary>
    [HideInInspector]
    public Stats saveSlot1 = new Stats();
    [HideInInspector]
    public Stats saveSlot2 = new Stats();
    [HideInInspector]
    public Stats saveSlot3 = new Stats();

    /// <summary>
    /// Starting base stats that ResetPlayerValues writes back before LoadLevelsAndSkills adds the
    /// tier bonuses again.
    /// </summary>
    float resetHealth = 175f, resetArmour = 15f, resetMovement = 2f, resetRateOfFire = .4f, resetDamage = 50f, resetCritC = 5f, resetDCrit = 1.75f;

    /// <summary>
    /// Per-tier bonuses. Health, armour and damage are added. Movement, crit chance and crit damage
    /// are multiplied, so they compound with each tier. Rate of fire is divided.
    /// </summary>
    float healthUp = 25f, armourUp = 6f, movementUp = 1.02f, rateOfFireUp = 1.04f, damageUp = 5f, cChanceUp = 1.05f, dCritUp = 1.03f;

    /// <summary>
    /// Slot 1's file. path2 and path3 belong to slots 2 and 3, so slot 2 is StatsTracker1.json and
    /// slot 3 is StatsTracker2.json.
    /// </summary>
    private string path;
    private string path2;
    private string path3;

    /// <summary>
    /// Seconds of play accumulated by Update. It is saved as totalTime and restored from it in
    /// scene 1.
    /// </summary>
    private float timerSlot;
    /// <summary>
    /// Clock parts recomputed from timerSlot every counted frame, then formatted into timePlayed on
    /// save.
    /// </summary>
    private int seconds;
    private int minutes;
    private int hours;

    /// <summary>
    /// One slot's full progress: kill counts, skin, position, level and skill flags, and tier
    /// unlocks. JsonUtility turns it into the slot file and back.
    /// </summary>
    public class Stats
    {
        public int space;
        public string name;
        public string timePlayed;
        /// <summary>
        /// Raw seconds used to restore the timer. timePlayed holds the same amount as display text
        /// and is never parsed back.
        /// </summary>
        public float totalTime;

        /// <summary>
        /// Each kill counter is raised by exactly one Add...Kill method, which writes the slot file
        /// straight away.
        /// </summary>
        public int enemiesKilledCounter;

        public int speedNodeCounter;

        public int shellNodeCounter;

        public int tankNodeCounter;

        public int splitNodeCounter;

        public int pulsatingNodeCounter;

        public int leechCounter;

        public int boomBoxCounter;

        public int mineDropperCount;

        public int blockerCount;

        public int keyRunnerCount;


        /// <summary>
        /// At most one of these is set by the methods here. DestroyFile defaults to red.
        /// </summary>
        public bool red;
        public bool blue;
        /// <summary>
        /// Set by SetPlayerStats to the object tagged Player just before its position is read.
        /// </summary>
        public GameObject thePlayer;
        public float xPos;
        public float yPos;
        public float zPos;


        /// <summary>
        /// Counter raised by SaveToFile when lvlDone is set outside the menu. It is kept separately
        /// from the per-level flags below.
        /// </summary>
        public int levelsBeaten;
        public bool level1;
        public bool level2;
        public bool level3;
        public bool level4;
        public bool level5;
        public bool level6;
        public bool level7;
        public bool level8;
        public bool level9;
        public bool level10;
        public bool level11;
        public bool level12;
        public bool level13;
        public bool level14;
        public bool level15;
        public bool level16;
        public bool level17;
        public bool level18;
        public bool level19;
        public bool level20;
        public bool level21;
        public bool level22;
        public bool level23;
        public bool level24;
        public bool level25;

        /// <summary>
        /// Vitality skill flags mirrored from Skills. vitalitySkillCount is the number of them that
        /// were true at the last save.
        /// </summary>
        public bool GR, HS, AA, AU, HD, FoB, A, VS, BF, HM, PS, SR, DM;
        public int vitalitySkillCount;

        /// <summary>
        /// Utility skill flags, counted into utilitySkillCount the same way.
        /// </summary>
        public bool O, RF, LC, C, Co, WD, TC, CG, FF, TF, CP, CF, BtM;
        public int utilitySkillCount;

        /// <summary>
        /// Power skill flags, counted into powerSkillCount the same way.
        /// </summary>
        public bool PUtV, LS, FMJ, Cr, LotD, DB, CR, LB, PL, ED, TB, RR, Ab, TM;
        public int powerSkillCount;

        /// <summary>
        /// Ten unlock flags per stat tree, mapped to Player's health, armour, movement, rate of
        /// fire, damage, crit chance and crit damage lists. These lengths bound the copy loops in
        /// SaveLevelsAndSkills.
        /// </summary>
        public bool[] hTiers = new bool[10];
        public bool[] aTiers = new bool[10];
        public bool[] mTiers = new bool[10];
        public bool[] rTiers = new bool[10];
        public bool[] dTiers = new bool[10];
        public bool[] cCTiers = new bool[10];
        public bool[] dCTiers = new bool[10];
    }

    /// <summary>
    /// Set once Update has cached the player's components. Nothing here clears it, so the cache
    /// keeps the first Player found until LoadLevelsAndSkills refreshes scriptPlayer and
    /// scriptSkills.
    /// </summary>
    private bool gotComponents;
    private SaveGame theSaveManager;
    private SkinManager playerSkin;
    private GameObject player;
    private Player scriptPlayer;
    private Skills scriptSkills;

    private string timer;
    /// <summary>
    /// Skill counts from the last slot applied by LoadLevelsAndSkills, exposed publicly.
    /// </summary>
    public int vitalCount;
    public int utilityCount;
    public int powerCount;
    private MainMenu menuScript;

    /// <summary>
    /// Single surviving instance across scenes.
    /// </summary>
    public static JsonStatsManager instance;

    /// <summary>
    /// Read by SaveToFile: each save while set adds one to levelsBeaten.
    /// </summary>
    public bool lvlDone;
    /// <summary>
    /// When set, LoadPlayerStats leaves the player's position alone and restores only skin, tiers,
    /// skills and levels.
    /// </summary>
    public bool loadedFile;

    void Start()
    {
        // Marking the object persistent happens before the duplicate check. The first instance
        // survives scene loads, and any later copy destroys its own object.
        DontDestroyOnLoad(this.gameObject);
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

        // Fixed file names for the three slots, used by both SaveItemInfo and LoadSave.
        path = Application.persistentDataPath + "/StatsTracker.json";
        path2 = Application.persistentDataPath + "/StatsTracker1.json";
        path3 = Application.persistentDataPath + "/StatsTracker2.json";
        // Looked up once. Every save and load below reads theSaveManager's slot flags to decide
        // which file to use.
        theSaveManager = FindObjectOfType<SaveGame>();
        playerSkin = FindObjectOfType<SkinManager>();
        menuScript = FindObjectOfType<MainMenu>();
        // In the first scene all three slots are read up front, so their data is in memory before
        // any slot is chosen.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            GetSlot1();
            GetSlot2();
            GetSlot3();
        }
    }

    /// <summary>
    /// Raises slot 1's flag only for the length of LoadSave, so that slot 1's file is read into
    /// saveSlot1, then lowers it again. If the flag is already set, it returns without loading and
    /// leaves the flag set.
    /// </summary>
    public void GetSlot1()
    {
        if (theSaveManager.saveSlot1 == false)
        {
            theSaveManager.saveSlot1 = true;
            LoadSave(ref saveSlot1);
            theSaveManager.saveSlot1 = false;
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Same pattern for slot 2. LoadSave tests slot 1's flag first, so slot 2's file is read only
    /// while saveSlot1 is false.
    /// </summary>
    public void GetSlot2()
    {
        if (theSaveManager.saveSlot2 == false)
        {
            theSaveManager.saveSlot2 = true;
            LoadSave(ref saveSlot2);
            theSaveManager.saveSlot2 = false;
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Same pattern for slot 3. This reads slot 3's file only while the flags of slots 1 and 2 are
    /// both false.
    /// </summary>
    public void GetSlot3()
    {
        if (theSaveManager.saveSlot3 == false)
        {
            theSaveManager.saveSlot3 = true;
            LoadSave(ref saveSlot3);
            theSaveManager.saveSlot3 = false;
        }
        else
        {
            return;
        }
    }

    void Update()
    {
        // Build indices 0 and 2 neither count play time nor look up the player.
        if (SceneManager.GetActiveScene().buildIndex == 2 || SceneManager.GetActiveScene().buildIndex == 0)
            return;

        if (gotComponents == false)
        {
            // SaveLevelsAndSkills relies on these cached components. LoadLevelsAndSkills looks
            // them up again on each load.
            player = GameObject.FindGameObjectWithTag("Player");
            scriptPlayer = player.GetComponent<Player>();
            scriptSkills = player.GetComponent<Skills>();
            gotComponents = true;           
        }

        timerSlot += Time.deltaTime;
        // Example: timerSlot 3725.4 gives seconds (int)(5.4) = 5, minutes (int)(62.09) % 60 = 2,
        // hours (int)(1.03) % 24 = 1, shown later as "1:02:05".
        seconds = (int)(timerSlot % 60);
        minutes = (int)(timerSlot / 60) % 60;
        // Hours wrap at 24. For example, 90000 seconds shows as "1:00:00", while totalTime still
        // keeps 90000.
        hours = (int)(timerSlot / 3600) % 24;
    }

    /// <summary>
    /// Selects slot 1 alone, resets saveSlot1 under a default name, writes it over slot 1's file,
    /// then clears the selection.
    /// </summary>
    public void DeleteFile1()
    {
        theSaveManager.saveSlot1 = true;
        // The other flags are cleared because SaveItemInfo writes to the first set flag's file.
        theSaveManager.saveSlot2 = false;
        theSaveManager.saveSlot3 = false;
        saveSlot1.name = "Save_Slot_1";
        DestroyFile(saveSlot1);
        theSaveManager.saveSlot1 = false;
    }

    public void DeleteFile2()
    {
        theSaveManager.saveSlot2 = true;
        // Clearing slot 1's flag matters here: if it were set, SaveItemInfo would overwrite slot
        // 1's file with this reset data.
        theSaveManager.saveSlot3 = false;
        theSaveManager.saveSlot1 = false;
        saveSlot2.name = "Save_Slot_2";
        DestroyFile(saveSlot2);
        theSaveManager.saveSlot2 = false;
    }

    public void DeleteFile3()
    {
        theSaveManager.saveSlot3 = true;
        // Slots 1 and 2 must both be clear for SaveItemInfo to choose slot 3's file.
        theSaveManager.saveSlot1 = false;
        theSaveManager.saveSlot2 = false;
        saveSlot3.name = "Save_Slot_3";
        DestroyFile(saveSlot3);
        theSaveManager.saveSlot3 = false;
    }

    /// <summary>
    /// Resets the given Stats in place to a new-game state, then overwrites the selected slot's
    /// file with it. name, space and thePlayer are not touched, which is why the DeleteFile methods
    /// set the name first.
    /// </summary>
    public void DestroyFile(Stats myStats)
    {
        myStats.enemiesKilledCounter = 0;
        myStats.speedNodeCounter = 0;
        myStats.shellNodeCounter = 0;
        myStats.tankNodeCounter = 0;
        myStats.splitNodeCounter = 0;
        myStats.pulsatingNodeCounter = 0;
        myStats.leechCounter = 0;
        myStats.boomBoxCounter = 0;
        myStats.mineDropperCount = 0;
        myStats.blockerCount = 0;
        myStats.keyRunnerCount = 0;

        myStats.levelsBeaten = 0;
        myStats.level1 = false;
        myStats.level2 = false;
        myStats.level3 = false;
        myStats.level4 = false;
        myStats.level5 = false;
        myStats.level6 = false;
        myStats.level7 = false;
        myStats.level8 = false;
        myStats.level9 = false;
        myStats.level10 = false;
        myStats.level11 = false;
        myStats.level12 = false;
        myStats.level13 = false;
        myStats.level14 = false;
        myStats.level15 = false;
        myStats.level16 = false;
        myStats.level17 = false;
        myStats.level18 = false;
        myStats.level19 = false;
        myStats.level20 = false;
        myStats.level21 = false;
        myStats.level22 = false;
        myStats.level23 = false;
        myStats.level24 = false;
        myStats.level25 = false;
        // Written as "0" rather than the h:mm:ss form that SaveLevelsAndSkills produces.
        myStats.timePlayed = "0";
        myStats.totalTime = 0;
        myStats.red = true;
        myStats.blue = false;
        myStats.xPos = 0f;
        // Start position used when this slot is later loaded with loadedFile clear.
        myStats.yPos = .1f;
        myStats.zPos = 0f;
        myStats.vitalitySkillCount = 0;
        myStats.utilitySkillCount = 0;
        myStats.powerSkillCount = 0;
        myStats.GR = false;
        myStats.HS = false;
        myStats.AA = false;
        myStats.AU = false;
        myStats.HD = false;
        myStats.FoB = false;
        myStats.A = false;
        myStats.VS = false;
        myStats.BF = false;
        myStats.HM = false;
        myStats.PS = false;
        myStats.SR = false;
        myStats.DM = false;
        myStats.O = false;
        myStats.RF = false;
        myStats.LC = false;
        myStats.C = false;
        myStats.Co = false;
        myStats.WD = false;
        myStats.TC = false;
        myStats.CG = false;
        myStats.FF = false;
        myStats.TF = false;
        myStats.CP = false;
        myStats.CF = false;
        myStats.BtM = false;
        myStats.PUtV = false;
        myStats.LS = false;
        myStats.FMJ = false;
        myStats.Cr = false;
        myStats.LotD = false;
        myStats.DB = false;
        myStats.CR = false;
        myStats.LB = false;
        myStats.PL = false;
        myStats.ED = false;
        myStats.TB = false;
        myStats.RR = false;
        myStats.Ab = false;
        myStats.TM = false;

        // Each tier loop runs to the array length, so all ten flags of every tree are cleared.
        for (int i = 0; i < myStats.hTiers.Length; i++)
        {
            myStats.hTiers[i] = false;
        }

        for (int i = 0; i < myStats.aTiers.Length; i++)
        {
            myStats.aTiers[i] = false;
        }

        for (int i = 0; i < myStats.mTiers.Length; i++)
        {
            myStats.mTiers[i] = false;
        }

        for (int i = 0; i < myStats.rTiers.Length; i++)
        {
            myStats.rTiers[i] = false;
        }

        for (int i = 0; i < myStats.dTiers.Length; i++)
        {
            myStats.dTiers[i] = false;
        }

        for (int i = 0; i < myStats.cCTiers.Length; i++)
        {
            myStats.cCTiers[i] = false;
        }

        for (int i = 0; i < myStats.dCTiers.Length; i++)
        {
            myStats.dCTiers[i] = false;
        }

        // Persisting right away makes the file match the reset object.
        SaveItemInfo(ref myStats);
    }

    /// <summary>
    /// Serializes the given Stats and overwrites the file of the first selected slot, whichever
    /// slot object was passed in. The ref parameter is only read, so the caller's variable is never
    /// rebound.
    /// </summary>
    public void SaveItemInfo(ref Stats myStats)
    {
        string destination = null;

        if (theSaveManager.saveSlot1 == true)
        {
            destination = path;
            Debug.Log(destination);
        }
        else if (theSaveManager.saveSlot2 == true)
        {
            destination = path2;
            Debug.Log(destination);
        }
        else if (theSaveManager.saveSlot3 == true)
        {
            destination = path3;
            Debug.Log(destination);
        }
        else
        {
            // With no slot selected, destination stays null and the FileStream constructor below
            // throws ArgumentNullException. Callers therefore select a slot before calling.
            Debug.Log("Null");
        }

        // JsonUtility writes the public fields of Stats, including the tier arrays.
        string jsonString = JsonUtility.ToJson(myStats);

        // Write the JSON string to a file.
        using (FileStream fs = new FileStream(destination, FileMode.Create, FileAccess.Write))
        {
            // The stream was opened with FileMode.Create, which creates the file or truncates an
            // existing one. Each write therefore replaces the whole slot file rather than
            // appending to it.
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.Write(jsonString);
                Debug.Log(jsonString);
            }
        }
    }

    /// <summary>
    /// Outside the menu, captures the current progress into myStats. It then places the player at
    /// the coordinates it just read, which leaves the player where it stood.
    /// </summary>
    public void SavePlayerStats(Stats myStats)
    {
        // The menu has no player to read. SaveToFile still writes the slot afterwards with its
        // stored values.
        if (SceneManager.GetActiveScene().buildIndex == 0)
            return;

        SetPlayerStats(myStats);
        myStats.thePlayer.transform.position = new Vector3(myStats.xPos, myStats.yPos, myStats.zPos);
    }

    /// <summary>
    /// Fills myStats from the scene: the player object, skin choice and position. It then copies
    /// trees, skills, time and levels through SaveLevelsAndSkills.
    /// </summary>
    public void SetPlayerStats(Stats myStats)
    {
        myStats.thePlayer = GameObject.FindGameObjectWithTag("Player");

        // If neither skin flag is set, the stored red and blue values are kept.
        if (theSaveManager.redSkin == true)
        {
            myStats.red = true;
            myStats.blue = false;
        }
        else if (theSaveManager.blueSkin == true)
        {
            myStats.blue = true;
            myStats.red = false;
        }

        myStats.xPos = myStats.thePlayer.transform.position.x;
        myStats.yPos = myStats.thePlayer.transform.position.y;
        myStats.zPos = myStats.thePlayer.transform.position.z;

        SaveLevelsAndSkills(myStats);
    }

    /// <summary>
    /// Saves every slot whose flag is set. In the menu only the typed name changes before the
    /// write. In a level, the current progress is captured first.
    /// </summary>
    public void SaveToFile()
    {
        // Looked up again in the menu scene because its name fields are read below.
        if (SceneManager.GetActiveScene().buildIndex == 0)
            menuScript = FindObjectOfType<MainMenu>();
        if (theSaveManager.saveSlot1 == true)
        {
            // Each call made with lvlDone set adds one to levelsBeaten, so repeated saves for the
            // same finished level add again.
            if (lvlDone == true && SceneManager.GetActiveScene().buildIndex != 0)
            {
                saveSlot1.levelsBeaten++;
            }
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                // An empty name field keeps the slot's existing name.
                if (menuScript.fileNameUI.text.Length >= 1)
                    saveSlot1.name = menuScript.fileNameUI.text;
            }
            SavePlayerStats(saveSlot1);
            // SaveItemInfo picks its file from the first set flag, which is slot 1's here.
            SaveItemInfo(ref saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            if (lvlDone == true && SceneManager.GetActiveScene().buildIndex != 0)
            {
                saveSlot2.levelsBeaten++;
            }
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                if (menuScript.fileNameUI2.text.Length >= 1)
                    saveSlot2.name = menuScript.fileNameUI2.text;
            }
            SavePlayerStats(saveSlot2);
            // This writes slot 2's file only when slot 1's flag is clear, because SaveItemInfo
            // takes the first set flag.
            SaveItemInfo(ref saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            if (lvlDone == true && SceneManager.GetActiveScene().buildIndex != 0)
            {
                saveSlot3.levelsBeaten++;
            }
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                if (menuScript.fileNameUI3.text.Length >= 1)
                    saveSlot3.name = menuScript.fileNameUI3.text;
            }
            SavePlayerStats(saveSlot3);
            // This reaches slot 3's file only when the flags of slots 1 and 2 are both clear.
            SaveItemInfo(ref saveSlot3);
        }
    }

    /// <summary>
    /// Copies Player's tier lists, Skills' flags, the play timer and SaveGame's level flags into
    /// myStats. It uses the scriptPlayer and scriptSkills cached by Update or LoadLevelsAndSkills.
    /// </summary>
    public void SaveLevelsAndSkills(Stats myStats)
    {
        // Copies ten entries per tree, so each of Player's tree lists needs at least ten items.
        for (int i = 0; i < myStats.hTiers.Length; i++)
        {
            myStats.hTiers[i] = scriptPlayer.healthTree[i];
        }

        for (int i = 0; i < myStats.aTiers.Length; i++)
        {
            myStats.aTiers[i] = scriptPlayer.armourTree[i];
        }

        for (int i = 0; i < myStats.mTiers.Length; i++)
        {
            myStats.mTiers[i] = scriptPlayer.movementTree[i];
        }

        for (int i = 0; i < myStats.rTiers.Length; i++)
        {
            myStats.rTiers[i] = scriptPlayer.rateOfFireTree[i];
        }

        for (int i = 0; i < myStats.dTiers.Length; i++)
        {
            myStats.dTiers[i] = scriptPlayer.damageTree[i];
        }

        for (int i = 0; i < myStats.cCTiers.Length; i++)
        {
            myStats.cCTiers[i] = scriptPlayer.cCritTree[i];
        }

        for (int i = 0; i < myStats.dCTiers.Length; i++)
        {
            myStats.dCTiers[i] = scriptPlayer.dCritTree[i];
        }

        // Counts are rebuilt from zero on every save, so each equals the number of true flags in
        // its group. For example, GR and HS set with the rest clear gives vitalitySkillCount 2.
        myStats.vitalitySkillCount = 0;
        myStats.utilitySkillCount = 0;
        myStats.powerSkillCount = 0;
        myStats.GR = scriptSkills.GR;
        if (myStats.GR == true)
            myStats.vitalitySkillCount++;
        myStats.HS = scriptSkills.HS;
        if (myStats.HS == true)
            myStats.vitalitySkillCount++;
        myStats.AA = scriptSkills.AA;
        if (myStats.AA == true)
            myStats.vitalitySkillCount++;
        myStats.AU = scriptSkills.AU;
        if (myStats.AU == true)
            myStats.vitalitySkillCount++;
        myStats.HD = scriptSkills.HD;
        if (myStats.HD == true)
            myStats.vitalitySkillCount++;
        myStats.FoB = scriptSkills.FoB;
        if (myStats.FoB == true)
            myStats.vitalitySkillCount++;
        myStats.A = scriptSkills.A;
        if (myStats.A == true)
            myStats.vitalitySkillCount++;
        myStats.VS = scriptSkills.VS;
        if (myStats.VS == true)
            myStats.vitalitySkillCount++;
        myStats.BF = scriptSkills.BF;
        if (myStats.BF == true)
            myStats.vitalitySkillCount++;
        myStats.HM = scriptSkills.HM;
        if (myStats.HM == true)
            myStats.vitalitySkillCount++;
        myStats.PS = scriptSkills.PS;
        if (myStats.PS == true)
            myStats.vitalitySkillCount++;
        myStats.SR = scriptSkills.SR;
        if (myStats.SR == true)
            myStats.vitalitySkillCount++;
        myStats.DM = scriptSkills.DM;
        if (myStats.DM == true)
            myStats.vitalitySkillCount++;

        myStats.O = scriptSkills.O;
        if (myStats.O == true)
            myStats.utilitySkillCount++;
        myStats.RF = scriptSkills.RF;
        if (myStats.RF == true)
            myStats.utilitySkillCount++;
        myStats.LC = scriptSkills.LC;
        if (myStats.LC == true)
            myStats.utilitySkillCount++;
        myStats.C = scriptSkills.C;
        if (myStats.C == true)
            myStats.utilitySkillCount++;
        myStats.Co = scriptSkills.Co;
        if (myStats.Co == true)
            myStats.utilitySkillCount++;
        myStats.WD = scriptSkills.WD;
        if (myStats.WD == true)
            myStats.utilitySkillCount++;
        myStats.TC = scriptSkills.TC;
        if (myStats.TC == true)
            myStats.utilitySkillCount++;
        myStats.CG = scriptSkills.CG;
        if (myStats.CG == true)
            myStats.utilitySkillCount++;
        myStats.FF = scriptSkills.FF;
        if (myStats.FF == true)
            myStats.utilitySkillCount++;
        myStats.TF = scriptSkills.TF;
        if (myStats.TF == true)
            myStats.utilitySkillCount++;
        myStats.CP = scriptSkills.CP;
        if (myStats.CP == true)
            myStats.utilitySkillCount++;
        myStats.CF = scriptSkills.CF;
        if (myStats.CF == true)
            myStats.utilitySkillCount++;
        myStats.BtM = scriptSkills.BtM;
        if (myStats.BtM == true)
            myStats.utilitySkillCount++;

        myStats.PUtV = scriptSkills.PUtV;
        if (myStats.PUtV == true)
            myStats.powerSkillCount++;
        myStats.LS = scriptSkills.LS;
        if (myStats.LS == true)
            myStats.powerSkillCount++;
        myStats.FMJ = scriptSkills.FMJ;
        if (myStats.FMJ == true)
            myStats.powerSkillCount++;
        myStats.Cr = scriptSkills.Cr;
        if (myStats.Cr == true)
            myStats.powerSkillCount++;
        myStats.LotD = scriptSkills.LotD;
        if (myStats.LotD == true)
            myStats.powerSkillCount++;
        myStats.DB = scriptSkills.DB;
        if (myStats.DB == true)
            myStats.powerSkillCount++;
        myStats.CR = scriptSkills.CR;
        if (myStats.CR == true)
            myStats.powerSkillCount++;
        myStats.LB = scriptSkills.LB;
        if (myStats.LB == true)
            myStats.powerSkillCount++;
        myStats.PL = scriptSkills.PL;
        if (myStats.PL == true)
            myStats.powerSkillCount++;
        myStats.ED = scriptSkills.ED;
        if (myStats.ED == true)
            myStats.powerSkillCount++;
        myStats.TB = scriptSkills.TB;
        if (myStats.TB == true)
            myStats.powerSkillCount++;
        myStats.RR = scriptSkills.RR;
        if (myStats.RR == true)
            myStats.powerSkillCount++;
        myStats.Ab = scriptSkills.Ab;
        if (myStats.Ab == true)
            myStats.powerSkillCount++;
        myStats.TM = scriptSkills.TM;
        if (myStats.TM == true)
            myStats.powerSkillCount++;

        // Minutes and seconds are padded to two digits and hours are not. For example, 0 h, 7 min,
        // 3 s gives "0:07:03".
        myStats.timePlayed = string.Format("{0:0}:{1:00}:{2:00}", hours, minutes, seconds);
        myStats.totalTime = timerSlot;
        // Level completion comes from SaveGame, and LoadLevelsAndSkills writes the same flags
        // back.
        myStats.level1 = theSaveManager.lvl1Done;
        myStats.level2 = theSaveManager.lvl2Done;
        myStats.level3 = theSaveManager.lvl3Done;
        myStats.level4 = theSaveManager.lvl4Done;
        myStats.level5 = theSaveManager.lvl5Done;
        myStats.level6 = theSaveManager.lvl6Done;
        myStats.level7 = theSaveManager.lvl7Done;
        myStats.level8 = theSaveManager.lvl8Done;
        myStats.level9 = theSaveManager.lvl9Done;
        myStats.level10 = theSaveManager.lvl10Done;
        myStats.level11 = theSaveManager.lvl11Done;
        myStats.level12 = theSaveManager.lvl12Done;
        myStats.level13 = theSaveManager.lvl13Done;
        myStats.level14 = theSaveManager.lvl14Done;
        myStats.level15 = theSaveManager.lvl15Done;
        myStats.level16 = theSaveManager.lvl16Done;
        myStats.level17 = theSaveManager.lvl17Done;
        myStats.level18 = theSaveManager.lvl18Done;
        myStats.level19 = theSaveManager.lvl19Done;
        myStats.level20 = theSaveManager.lvl20Done;
        myStats.level21 = theSaveManager.lvl21Done;
        myStats.level22 = theSaveManager.lvl22Done;
        myStats.level23 = theSaveManager.lvl23Done;
        myStats.level24 = theSaveManager.lvl24Done;
        myStats.level25 = theSaveManager.lvl25Done;
    }

    /// <summary>
    /// Reads the first selected slot's JSON and assigns a newly deserialized Stats to the caller's
    /// variable. That is why callers pass the slot field itself by ref. If no file is found, the
    /// variable keeps its current object.
    /// </summary>
    public void LoadSave(ref Stats myStats)
    {
        string destination = null;

        if (theSaveManager.saveSlot1 == true)
        {
            destination = path;
        }
        else if (theSaveManager.saveSlot2 == true)
        {
            destination = path2;
        }
        else if (theSaveManager.saveSlot3 == true)
        {
            destination = path3;
        }
        else
        {
            Debug.Log("Null");
        }

        //a slot not saved yet is read from the blank slot the game ships
        if (destination != null && !File.Exists(destination))
            destination = Application.dataPath + "/" + Path.GetFileName(destination);
        // With no slot selected, or with neither the saved file nor the fallback present, the slot
        // data is left as it was.
        if (destination == null || !File.Exists(destination))
            return;

        string jsonString = "";
        using (FileStream fs = new FileStream(destination, FileMode.Open))
        using (StreamReader reader = new StreamReader(fs)) jsonString = reader.ReadToEnd();
        Debug.Log(jsonString);
        // FromJson builds a new object rather than filling the old one, so this assignment
        // replaces the slot through the ref.
        myStats = JsonUtility.FromJson<Stats>(jsonString);
    }

    /// <summary>
    /// For each selected slot, reloads the file into memory and then applies it to the player and
    /// SaveGame.
    /// </summary>
    public void LoadFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            LoadSave(ref saveSlot1);
            LoadPlayerStats(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            LoadSave(ref saveSlot2);
            LoadPlayerStats(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            LoadSave(ref saveSlot3);
            LoadPlayerStats(saveSlot3);
        }
    }

    /// <summary>
    /// Applies a loaded slot to the scene. It restores position unless loadedFile is set, then the
    /// skin material and SaveGame's skin flags, then tiers, skills, timer and levels.
    /// </summary>
    public void LoadPlayerStats(Stats myStats)
    {
        player = GameObject.FindGameObjectWithTag("Player");

        // This branch matches the one below except that it skips the position restore.
        if (loadedFile == true)
        {
            playerSkin.updateCalled = false;

            if (myStats.red == true)
            {
                // Skin material index 0 is used for red and index 1 for blue. With neither flag
                // set, the material and SaveGame's skin flags are left unchanged.
                player.GetComponent<Renderer>().material = playerSkin.playerSkins[0];
                theSaveManager.redSkin = true;
                theSaveManager.blueSkin = false;
            }
            else if (myStats.blue == true)
            {
                player.GetComponent<Renderer>().material = playerSkin.playerSkins[1];
                theSaveManager.blueSkin = true;
                theSaveManager.redSkin = false;
            }

            LoadLevelsAndSkills(myStats);
            return;
        }

        // The player is moved to the saved coordinates, which is (0, 0.1, 0) for a slot reset by
        // DestroyFile.
        player.transform.position = new Vector3(myStats.xPos, myStats.yPos, myStats.zPos);

        playerSkin.updateCalled = false;

        if (myStats.red == true)
        {
            player.GetComponent<Renderer>().material = playerSkin.playerSkins[0];
            theSaveManager.redSkin = true;
            theSaveManager.blueSkin = false;
        }
        else if (myStats.blue == true)
        {
            player.GetComponent<Renderer>().material = playerSkin.playerSkins[1];
            theSaveManager.blueSkin = true;
            theSaveManager.redSkin = false;
        }

        LoadLevelsAndSkills(myStats);
    }

    /// <summary>
    /// Restores the fixed starting base stats so that reapplying tiers starts from scratch instead
    /// of stacking on an earlier load. currentHealth is not reset here.
    /// </summary>
    public void ResetPlayerValues()
    {
        scriptPlayer.maxHealth = resetHealth;
        scriptPlayer.baseArmour = resetArmour;
        scriptPlayer.baseMovementSpeed = resetMovement;
        scriptPlayer.baseAttackRate = resetRateOfFire;
        scriptPlayer.baseDamage = resetDamage;
        scriptPlayer.baseCriticalChance = resetCritC;
        scriptPlayer.baseCriticalDamage = resetDCrit;
    }

    /// <summary>
    /// Fetches the player components fresh, resets base stats, then rebuilds each stat by applying
    /// every unlocked tier in order. Skill flags, counts and level flags are then pushed back out.
    /// </summary>
    public void LoadLevelsAndSkills(Stats myStats)
    {
        scriptPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        scriptSkills = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();

        ResetPlayerValues();

        // Each loop runs to the Player list's Count and indexes a ten-entry Stats array, so a list
        // longer than ten would throw. Example: three health tiers give maxHealth 175 + 3×25 =
        // 250, and currentHealth gains 75 on top of its existing value.
        for (int i = 0; i < scriptPlayer.healthTree.Count; i++)
        {
            scriptPlayer.healthTree[i] = myStats.hTiers[i];

            if (scriptPlayer.healthTree[i] == true)
            {
                scriptPlayer.maxHealth += healthUp;
                scriptPlayer.currentHealth += healthUp;
            }
        }

        for (int i = 0; i < scriptPlayer.armourTree.Count; i++)
        {
            scriptPlayer.armourTree[i] = myStats.aTiers[i];

            if (scriptPlayer.armourTree[i] == true)
            {
                // Armour is additive: two tiers give 15 + 2×6 = 27.
                scriptPlayer.baseArmour += armourUp;
            }
        }

        for (int i = 0; i < scriptPlayer.movementTree.Count; i++)
        {
            scriptPlayer.movementTree[i] = myStats.mTiers[i];

            if (scriptPlayer.movementTree[i] == true)
            {
                // Two movement tiers give 2 × 1.02 × 1.02 = 2.0808.
                scriptPlayer.baseMovementSpeed *= movementUp;
            }
        }

        for (int i = 0; i < scriptPlayer.rateOfFireTree.Count; i++)
        {
            scriptPlayer.rateOfFireTree[i] = myStats.rTiers[i];

            if (scriptPlayer.rateOfFireTree[i] == true)
            {
                // Each tier divides the base attack rate: one tier gives 0.4 / 1.04 ≈ 0.385, and
                // two give about 0.370.
                scriptPlayer.baseAttackRate /= rateOfFireUp;
            }
        }

        for (int i = 0; i < scriptPlayer.damageTree.Count; i++)
        {
            scriptPlayer.damageTree[i] = myStats.dTiers[i];

            if (scriptPlayer.damageTree[i] == true)
            {
                // Damage is additive: four tiers give 50 + 4×5 = 70.
                scriptPlayer.baseDamage += damageUp;
            }
        }

        for (int i = 0; i < scriptPlayer.cCritTree.Count; i++)
        {
            scriptPlayer.cCritTree[i] = myStats.cCTiers[i];

            if (scriptPlayer.cCritTree[i] == true)
            {
                // Crit chance compounds: one tier gives 5 × 1.05 = 5.25, and two give 5.5125.
                scriptPlayer.baseCriticalChance *= cChanceUp;
            }
        }

        for (int i = 0; i < scriptPlayer.dCritTree.Count; i++)
        {
            scriptPlayer.dCritTree[i] = myStats.dCTiers[i];

            if (scriptPlayer.dCritTree[i] == true)
            {
                // Crit damage compounds: one tier gives 1.75 × 1.03 = 1.8025.
                scriptPlayer.baseCriticalDamage *= dCritUp;
            }
        }

        // The play timer resumes from the saved total only in scene 1. In other scenes timerSlot
        // keeps its current value.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            timer = myStats.timePlayed;
            timerSlot = myStats.totalTime;
        }

        // Stored counts are exposed as they are, not recounted from the flags below.
        vitalCount = myStats.vitalitySkillCount;
        utilityCount = myStats.utilitySkillCount;
        powerCount = myStats.powerSkillCount;
        scriptSkills.GR = myStats.GR;
        scriptSkills.HS = myStats.HS;
        scriptSkills.AA = myStats.AA;
        scriptSkills.AU = myStats.AU;
        scriptSkills.HD = myStats.HD;
        scriptSkills.FoB = myStats.FoB;
        scriptSkills.A = myStats.A;
        scriptSkills.VS = myStats.VS;
        scriptSkills.BF = myStats.BF;
        scriptSkills.HM = myStats.HM;
        scriptSkills.PS = myStats.PS;
        scriptSkills.SR = myStats.SR;
        scriptSkills.DM = myStats.DM;

        scriptSkills.O = myStats.O;
        scriptSkills.RF = myStats.RF;
        scriptSkills.LC = myStats.LC;
        scriptSkills.C = myStats.C;
        scriptSkills.Co = myStats.Co;
        scriptSkills.WD = myStats.WD;
        scriptSkills.TC = myStats.TC;
        scriptSkills.CG = myStats.CG;
        scriptSkills.FF = myStats.FF;
        scriptSkills.TF = myStats.TF;
        scriptSkills.CP = myStats.CP;
        scriptSkills.CF = myStats.CF;
        scriptSkills.BtM = myStats.BtM;

        scriptSkills.PUtV = myStats.PUtV;
        scriptSkills.LS = myStats.LS;
        scriptSkills.FMJ = myStats.FMJ;
        scriptSkills.Cr = myStats.Cr;
        scriptSkills.LotD = myStats.LotD;
        scriptSkills.DB = myStats.DB;
        scriptSkills.CR = myStats.CR;
        scriptSkills.LB = myStats.LB;
        scriptSkills.PL = myStats.PL;
        scriptSkills.ED = myStats.ED;
        scriptSkills.TB = myStats.TB;
        scriptSkills.RR = myStats.RR;
        scriptSkills.Ab = myStats.Ab;
        scriptSkills.TM = myStats.TM;

        // Level completion goes back into SaveGame, where SaveLevelsAndSkills reads it on the next
        // save.
        theSaveManager.lvl1Done = myStats.level1;
        theSaveManager.lvl2Done = myStats.level2;
        theSaveManager.lvl3Done = myStats.level3;
        theSaveManager.lvl4Done = myStats.level4;
        theSaveManager.lvl5Done = myStats.level5;
        theSaveManager.lvl6Done = myStats.level6;
        theSaveManager.lvl7Done = myStats.level7;
        theSaveManager.lvl8Done = myStats.level8;
        theSaveManager.lvl9Done = myStats.level9;
        theSaveManager.lvl10Done = myStats.level10;
        theSaveManager.lvl11Done = myStats.level11;
        theSaveManager.lvl12Done = myStats.level12;
        theSaveManager.lvl13Done = myStats.level13;
        theSaveManager.lvl14Done = myStats.level14;
        theSaveManager.lvl15Done = myStats.level15;
        theSaveManager.lvl16Done = myStats.level16;
        theSaveManager.lvl17Done = myStats.level17;
        theSaveManager.lvl18Done = myStats.level18;
        theSaveManager.lvl19Done = myStats.level19;
        theSaveManager.lvl20Done = myStats.level20;
        theSaveManager.lvl21Done = myStats.level21;
        theSaveManager.lvl22Done = myStats.level22;
        theSaveManager.lvl23Done = myStats.level23;
        theSaveManager.lvl24Done = myStats.level24;
        theSaveManager.lvl25Done = myStats.level25;
    }

    /// <summary>
    /// Adds one kill and rewrites the whole file at once. The file written is the first selected
    /// slot's, which is not necessarily the slot object passed in.
    /// </summary>
    public void AddKill(Stats myStats)
    {
        myStats.enemiesKilledCounter++;

        SaveItemInfo(ref myStats);
    }

    /// <summary>
    /// Same increment-and-write pattern for speed node kills.
    /// </summary>
    public void AddSpeedNodeKill(Stats myStats)
    {
        myStats.speedNodeCounter++;

        SaveItemInfo(ref myStats);
    }

    public void AddShellNodeKill(Stats myStats)
    {
        myStats.shellNodeCounter++;

        SaveItemInfo(ref myStats);
    }

    public void AddTankNodeKill(Stats myStats)
    {
        myStats.tankNodeCounter++;

        SaveItemInfo(ref myStats);
    }

    public void AddSplitNodeKill(Stats myStats)
    {
        myStats.splitNodeCounter++;

        SaveItemInfo(ref myStats);
    }

    public void AddPulsatingNodeKill(Stats myStats)
    {
        myStats.pulsatingNodeCounter++;

        SaveItemInfo(ref myStats);
    }

    public void AddLeechKill(Stats myStats)
    {
        myStats.leechCounter++;

        SaveItemInfo(ref myStats);
    }

    public void AddBoomBoxKill(Stats myStats)
    {
        myStats.boomBoxCounter++;

        SaveItemInfo(ref myStats);
    }

    public void AddMineDropperKill(Stats myStats)
    {
        myStats.mineDropperCount++;

        SaveItemInfo(ref myStats);
    }

    public void AddBlockerKill(Stats myStats)
    {
        myStats.blockerCount++;

        SaveItemInfo(ref myStats);
    }

    public void AddKeyRunnerKill(Stats myStats)
    {
        myStats.keyRunnerCount++;

        SaveItemInfo(ref myStats);
    }

    /// <summary>
    /// Raises the counter of every selected slot by one, each followed by a full file write.
    /// </summary>
    public void AddBoomBoxToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddBoomBoxKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddBoomBoxKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddBoomBoxKill(saveSlot3);
        }
    }

    public void AddMineDropperToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddMineDropperKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddMineDropperKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddMineDropperKill(saveSlot3);
        }
    }

    public void AddBlockerToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddBlockerKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddBlockerKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddBlockerKill(saveSlot3);
        }
    }

    public void AddKeyRunnerToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddKeyRunnerKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddKeyRunnerKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddKeyRunnerKill(saveSlot3);
        }
    }

    public void AddTankNodeToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddTankNodeKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddTankNodeKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddTankNodeKill(saveSlot3);
        }
    }

    public void AddPulsatingNodeToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddPulsatingNodeKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddPulsatingNodeKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddPulsatingNodeKill(saveSlot3);
        }
    }

    public void AddSplitingNodeToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddSplitNodeKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddSplitNodeKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddSplitNodeKill(saveSlot3);
        }
    }

    public void AddLeechNodeToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddLeechKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddLeechKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddLeechKill(saveSlot3);
        }
    }

    public void AddShellNodeToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddShellNodeKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddShellNodeKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddShellNodeKill(saveSlot3);
        }
    }

    public void AddSpeedNodeToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddSpeedNodeKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddSpeedNodeKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddSpeedNodeKill(saveSlot3);
        }
    }

    /// <summary>
    /// Dispatch for general kills. With one slot selected, this is exactly one increment and one
    /// write per kill.
    /// </summary>
    public void AddKillToFile()
    {
        if (theSaveManager.saveSlot1 == true)
        {
            AddKill(saveSlot1);
        }
        if (theSaveManager.saveSlot2 == true)
        {
            AddKill(saveSlot2);
        }
        if (theSaveManager.saveSlot3 == true)
        {
            AddKill(saveSlot3);
        }
    }
}
