using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The hub's doors, the garage (skin, skill tree, stat tree) and the trophy room, played from save slot 1
public class GarageTests
{
    static string Slot1 => File.ReadAllText(Application.persistentDataPath + "/StatsTracker.json");

    // A hub object with a trigger box at a spot of its own, its blank inspector fields filled
    static T Spot<T>(string name, Vector3 at) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<BoxCollider>().isTrigger = true;
        T script = go.AddComponent<T>();
        GameScenes.Blanks(script);
        return script;
    }



    // The garage's skill tree panel: Vitality, Utility and Power branches of buttons, each with its tooltip child
    static SkillTree SkillPanel()
    {
        var tree = new GameObject("SkillTree").AddComponent<SkillTree>();
        tree.background = GameScenes.Child(tree.gameObject, "Background");
        string[][] branches =
        {
            new[] { "Vitality", "Greater Restoration", "Healing Strikes", "Agility Attacks" },
            new[] { "Utility", "Overclock", "Rapid Fury" },
            new[] { "Power", "Pump Up the Volume", "Afterburner", "Triple Barrage", "Trip Mine" },
        };
        foreach (string[] branch in branches)
        {
            GameObject parent = GameScenes.Child(tree.background, branch[0]);
            for (int i = 1; i < branch.Length; i++)
            {
                GameObject button = GameScenes.Child(parent, branch[i]);
                button.AddComponent<Button>();
                button.AddComponent<ShowSkill>();
                GameScenes.Child(button, "Tooltip");
            }
        }
        GameScenes.Blanks(tree);
        return tree;
    }

    // The garage's stat tree: ten tier buttons (with their images) for each of the seven stats
    static StatsTree StatPanel()
    {
        var go = new GameObject("StatsTree");
        StatsTree tree = go.AddComponent<StatsTree>();
        tree.healthUp = 25f;
        tree.armourUp = 6f;
        tree.movementUp = 1.02f;
        tree.fireUp = 1.04f;
        tree.damageUp = 5f;
        tree.cCritUp = 1.05f;
        tree.dCritUp = 1.03f;
        var buttons = new[] { tree.healthTree, tree.armourTree, tree.movementTree, tree.rateOfFireTree, tree.damageTree, tree.critChanceTree, tree.critDamageTree };
        var tiers = new[] { tree.healthTiers, tree.armourTiers, tree.movementTiers, tree.rateOfFireTiers, tree.damageTiers, tree.critChanceTier, tree.critDamageTier };
        for (int s = 0; s < buttons.Length; s++)
        {
            for (int i = 0; i < 10; i++)
            {
                Button b = GameScenes.Child(go, "Tier" + (i + 1)).AddComponent<Button>();
                b.image = b.gameObject.AddComponent<Image>();
                buttons[s].Add(b);
                tiers[s].Add(false);
            }
        }
        return tree;
    }

    // Job 7: a hub door is locked until the level before it is done, asks to enter its level and loads it
    [Fact]
    public void HubDoorsLockAskAndLoadTheLevel()
    {
        LevelSelect lockDoor = null;
        EnterLevel door = null;
        LoadLevel loader = null;
        DoorManager doors = null;
        Player player = TestWorld.Level(1, () =>
        {
            lockDoor = Spot<LevelSelect>("Door2Lock", new Vector3(10, 1, 0));
            lockDoor.level2 = true;
            door = Spot<EnterLevel>("Door1", new Vector3(-10, 1, 0));
            door.theLevel = 3;
            door.level.text = "Circuit System";
            loader = new GameObject("LevelManager").AddComponent<LoadLevel>();
            GameScenes.Blanks(loader);
            doors = new GameObject("DoorManager").AddComponent<DoorManager>();
        });

        TestWorld.Walk(player, lockDoor.transform.position);
        Assert.True(lockDoor.lockedDoor.enabled);
        Assert.False(lockDoor.levelText.enabled);
        TestWorld.Walk(player, Vector3.zero);
        Assert.False(lockDoor.lockedDoor.enabled);
        doors.UnlockAllLevels();
        TestWorld.Walk(player, lockDoor.transform.position);
        Assert.True(lockDoor.levelText.enabled);
        Assert.False(lockDoor.lockedDoor.enabled);

        Assert.False(loader.levelQuestion.activeSelf);
        TestWorld.Walk(player, door.transform.position);
        Assert.True(loader.levelQuestion.activeSelf);
        Assert.Equal("Do you want to enter Circuit System?", door.enterLevelText.text);

        UnityEngine.Random.InitState(7);
        loader.StartLevel();
        Assert.False(loader.levelQuestion.activeSelf);
        Assert.True(loader.loadingScreen.activeSelf);
        Assert.Equal("Trouble with the Trojan's Eh?", loader.levelText.text);
        Assert.NotEqual("", loader.tipText.text);
        TestWorld.Seconds(3.5f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        // The percentage was fed while the level loaded (issue 6, item 6)
        Assert.Matches(@"^[1-9]\d*(\.\d+)?%$", loader.progressText.text);
    }

    // Job 8: the garage's blue skin recolours the ship and its lights, is saved to the slot and comes back
    [Fact]
    public void GarageSkinIsWornSavedAndBack()
    {
        OpenGarage garage = null;
        Player player = TestWorld.Level(1, () =>
        {
            garage = Spot<OpenGarage>("Garage", new Vector3(10, 1, 0));
            garage.spawnPlayer.position = new Vector3(0, 1, -5);
        });
        Color blue = new Color(0, 0, 1, 1);

        TestWorld.Press("OpenUI");
        Assert.False(garage.garageUI.activeSelf);
        TestWorld.Walk(player, garage.transform.position);
        Assert.True(garage.garageText.activeSelf);
        TestWorld.Press("OpenUI");
        Assert.True(garage.garageUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        garage.EquipBlue();
        Assert.Equal("Blue", player.GetComponent<Renderer>().material.name);
        Assert.Equal(blue, player.GetComponentInChildren<Light>().color);
        Assert.False(garage.garageUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, 1, -5), player.transform.position);
        Assert.Contains("\"red\":false,\"blue\":true", Slot1);

        SceneManager.LoadScene(1);
        Engine.Run(3);
        player = Object.FindObjectOfType<Player>();
        Assert.Equal("Blue", player.GetComponent<Renderer>().material.name);
        Assert.Equal(blue, player.GetComponentInChildren<Light>().color);
    }

    // Job 9: buying skills spends points and writes them to the slot. In one garage visit the blue skin, a stat tier and
    // skills are bought and a node is killed: every write carries all of them, and the pause Save, a restart and the
    // slot bring all four back (issue 11, item 2); deleting the slot clears them (issue 6, item 4)
    [Fact]
    public void SkillTreeBuysSkillsIntoTheSlot()
    {
        SkillTree tree = null;
        StatsTree stats = null;
        OpenGarage garage = null;
        Player player = TestWorld.Level(1, () => (tree, stats, garage) = (SkillPanel(), StatPanel(), Spot<OpenGarage>("Garage", new Vector3(10, 1, 0))));
        ShowSkill tip = tree.powButtons[0].GetComponent<ShowSkill>();
        GameObject tooltip = tip.transform.GetChild(0).gameObject;
        Assert.False(tooltip.activeSelf);
        tip.OnPointerEnter(new PointerEventData());
        Assert.True(tooltip.activeSelf);
        tip.OnPointerExit(new PointerEventData());
        Assert.False(tooltip.activeSelf);

        garage.EquipBlue();
        stats.DamageTier1();
        tree.PT1();
        tree.PT2();
        tree.PT3();
        tree.PT4();
        tree.PT5();
        tree.PT63();
        Assert.Equal("Ability Points: 994", tree.abPoints.text);
        Assert.Contains("\"PUtV\":true", Slot1);
        Assert.Contains("\"TM\":true", Slot1);
        Assert.Contains("\"red\":false,\"blue\":true", Slot1);
        Assert.Contains("\"dTiers\":[true,", Slot1);
        // a node in the hub, shot down by the player
        BaseMobScript node = PlayerTests.Enemy(player.transform.position + new Vector3(0, 0, 3), 40f);
        PlayerTests.Fire(0.5f);
        Assert.True(node == null);
        Object.FindObjectOfType<PauseMenu>().SaveGame();

        GameScenes.Start(Application.persistentDataPath);
        Object.FindObjectOfType<MainMenu>().SelectFile1();
        Engine.Run(3);
        player = Object.FindObjectOfType<Player>();
        Assert.True(player.GetComponent<Skills>().TM);
        Assert.Equal(55f, player.baseDamage);
        Assert.Equal("Blue", player.GetComponent<Renderer>().material.name);
        Assert.Contains("\"enemiesKilledCounter\":1,", Slot1);

        Object.FindObjectOfType<PauseMenu>().ExitGame();
        Engine.Run(2);
        Object.FindObjectOfType<JsonStatsManager>().DeleteFile1();
        Assert.Contains("\"TM\":false", Slot1);
    }

    // Skill tree rules: a skill needs its parent, one of two exclusive skills shuts the other out, only a buy spends a
    // point, not a click on a skill owned (issue 23, item 13), and the tree shows the bought, shut and next skills; bought
    // skills are back when the tree opens again
    [Fact]
    public void SkillTreeChoicesAreExclusiveAndCostOnePoint()
    {
        SkillTree tree = null;
        TestWorld.Level(1, () => tree = SkillPanel());
        Color Normal(string name) => tree.vitButtons.Find(b => b.name == name).GetComponent<Button>().colors.normalColor;

        tree.VT2();
        Assert.False(tree.HS);
        Assert.Equal(new Color(.05f, .05f, .05f, .84f), Normal("Healing Strikes"));
        tree.VT1();
        Assert.Equal(new Color(.55f, .55f, .55f, .92f), Normal("Healing Strikes"));
        tree.VT2();
        tree.VT22();
        tree.VT1();
        tree.VT2();
        Assert.True(tree.HS);
        Assert.False(tree.AA);
        Assert.Equal("Ability Points: 998", tree.abPoints.text);
        Assert.Contains("\"GR\":true,\"HS\":true,\"AA\":false", Slot1);
        Assert.Equal(new Color(.03f, .49f, .00f, .27f), Normal("Healing Strikes"));
        Assert.Equal(new Color(.52f, .51f, .51f, .29f), Normal("Agility Attacks"));

        tree.UT12();
        tree.UT1();
        Assert.True(tree.RF);
        Assert.False(tree.O);
        Assert.Equal("Ability Points: 997", tree.abPoints.text);

        SceneManager.LoadScene(1);
        Engine.Run(3);
        Assert.True(tree.GR && tree.HS && tree.RF);
        Assert.False(tree.AA);
        tree.VT22();
        Assert.False(tree.AA);
    }

    // Job 10: a stat tier raises the player's base stat, is saved to the slot and comes back with the tier shown bought
    [Fact]
    public void StatTierRaisesTheStatAndIsSaved()
    {
        StatsTree tree = null;
        Player player = TestWorld.Level(1, () => tree = StatPanel());

        tree.HealthTier1();
        Assert.Equal(200f, player.maxHealth);
        Assert.Contains("\"hTiers\":[true,false", Slot1);

        SceneManager.LoadScene(1);
        Engine.Run(3);
        player = Object.FindObjectOfType<Player>();
        Assert.Equal(200f, player.maxHealth);
        Assert.False(tree.healthTree[0].enabled);
        Assert.Equal((Color)new Color32(154, 255, 112, 255), tree.healthTree[0].image.color);
        Assert.True(tree.healthTree[1].enabled);
    }

    // Stat tree rules: tiers open one after another, each stat's by its own tiers (issue 23, item 1: here the crit damage
    // tree's tier list is left empty in the scene), stack, add or multiply by stat, and a reload gives the same stats
    [Fact]
    public void StatTiersOpenInOrderAndStackAsOnLoad()
    {
        StatsTree tree = null;
        Player player = TestWorld.Level(1, () => (tree = StatPanel()).critDamageTier.Clear());
        Assert.True(tree.damageTree[0].enabled);
        Assert.False(tree.damageTree[1].enabled);
        Assert.False(tree.critChanceTree[1].enabled);

        tree.DamageTier1();
        tree.DamageTier2();
        tree.MovementTier1();
        tree.ROFTier1();
        tree.CritChanceTier1();
        Engine.Run(1);
        Assert.False(tree.damageTree[1].enabled);
        Assert.True(tree.damageTree[2].enabled);
        Assert.False(tree.damageTree[3].enabled);
        Assert.False(tree.critChanceTree[0].enabled);
        Assert.True(tree.critChanceTree[1].enabled);
        float[] bought = { player.baseDamage, player.baseMovementSpeed, player.baseAttackRate, player.baseCriticalChance };
        Assert.Equal(new[] { 60f, 2f * 1.02f, .4f / 1.04f, 5f * 1.05f }, bought);

        SceneManager.LoadScene(1);
        Engine.Run(3);
        player = Object.FindObjectOfType<Player>();
        Assert.Equal(bought, new[] { player.baseDamage, player.baseMovementSpeed, player.baseAttackRate, player.baseCriticalChance });
    }

    // Job 11: the trophy room shows the active slot's kill counts and finished levels. Level 1 is finished the game's way,
    // through its end portal, the demo's end, the main menu and the slot: it is in the slot's file once, door 2 opens
    // and the trophy room counts it (issue 11, item 3)
    [Fact]
    public void TrophyRoomShowsTheSlotsCounts()
    {
        TrophyRoomTrigger trophies = null;
        LevelSelect door2 = null;
        TestWorld.Level(1, () =>
        {
            trophies = Spot<TrophyRoomTrigger>("TrophyRoom", new Vector3(10, 1, 0));
            door2 = Spot<LevelSelect>("Door2Lock", new Vector3(-10, 1, 0));
            door2.level2 = true;
        });
        JsonStatsManager json = Object.FindObjectOfType<JsonStatsManager>();
        json.AddKillToFile();
        json.AddKillToFile();
        json.AddKillToFile();
        json.AddPulsatingNodeToFile();
        json.AddPulsatingNodeToFile();
        json.AddSplitingNodeToFile();
        // Level 1 (scene 3) with its end portal; from the demo's end the player goes back to the main menu
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex != 3) return;
            GameScenes.Level();
            TestWorld.EndPortal(Spot<BeatLevel>("EndPortal", new Vector3(0, 1, 10)), 1);
        };
        SceneManager.LoadScene(3);
        Engine.Run(2);
        TestWorld.Walk(Object.FindObjectOfType<Player>(), new Vector3(0, 1, 10));
        TestWorld.Seconds(11f);
        Assert.Equal("DemoEnd", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("MainMenu");
        Engine.Run(2);
        Object.FindObjectOfType<MainMenu>().SelectFile1();
        Engine.Run(3);
        Assert.Contains("\"levelsBeaten\":1,\"level1\":true,\"level2\":false", Slot1);
        Player player = Object.FindObjectOfType<Player>();
        TestWorld.Walk(player, door2.transform.position);
        Assert.True(door2.levelText.enabled);
        Assert.False(door2.lockedDoor.enabled);
        trophies.playerSpawn.position = new Vector3(0, 1, -5);

        TestWorld.Walk(player, trophies.transform.position);
        Assert.True(trophies.trophyText.activeSelf);
        TestWorld.Press("OpenUI");
        Assert.True(trophies.trophyUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Total Kills: 3", trophies.killsText.text);
        Assert.Equal("Split Node Kills: 1", trophies.splitNodeText.text);
        Assert.Equal("Pulsating Node Kills: 2", trophies.pulsatingNodeText.text);
        Assert.Equal("1/25 Levels Completed", trophies.levelBeatenText.text);

        trophies.GoBack();
        Assert.False(trophies.trophyUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, 1, -5), player.transform.position);
    }
}
