using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

// Survival (scene 10, "Systolis (Survival)"): rounds, currency, doors, buff pads, the mystery box, prompts and sounds
public class SurvivalTests
{
    sealed class Arena
    {
        public Player player;
        public UIManager ui;
        public SurvStatsManager stats;
        public LevelManager levels;
        public SpawnManager spawns;
        public List<EnemySpawner> spawners = new List<EnemySpawner>();
        public GameObject node;
        public TextMeshProUGUI Prompt => ui.PurchasableUIPrompt.GetComponent<TextMeshProUGUI>();
    }

    // Floors of rooms 2 | 1 | 3 along x, one spawner each: the player stands in room 1, which lists room 2 (locked, behind a
    // door) as adjacent; open room 3 lists room 1. The player starts with `money`; `more` adds what a test needs; then the
    // intro screen's start button is clicked. Enemies are shell nodes that run into the player and burst (10 damage).
    static Arena Survival(float money = 0, System.Action<Arena> more = null, bool start = true)
    {
        var a = new Arena();
        AkSoundEngine.postedEvents.Clear();
        Fx.made.Clear();
        TestWorld.Level(10, () =>
        {
            a.player = Object.FindObjectOfType<Player>();
            new GameObject("Survival") { tag = "SurvivalMode" };
            RoomLogic feet = a.player.gameObject.AddComponent<RoomLogic>();
            feet.groundCheckInterval = 0.1f;
            a.player.GetComponentInChildren<TakeDamageVisual>().DamageImage.color = new Color(1, 0, 0, 0);

            a.ui = new GameObject("UIManager") { tag = "UIManager" }.AddComponent<UIManager>();
            a.ui.currency = GameScenes.Child(a.ui.gameObject, "Currency").AddComponent<TextMeshProUGUI>();
            a.ui.roundCounter = GameScenes.Child(a.ui.gameObject, "Round").AddComponent<TextMeshProUGUI>();
            a.ui.roundCounter.gameObject.AddComponent<Animator>();
            a.ui.PurchasableUIPrompt = GameScenes.Child(a.ui.gameObject, "Prompt");
            a.ui.PurchasableUIPrompt.AddComponent<TextMeshProUGUI>();
            a.ui.PurchasableUIPrompt.SetActive(false);
            a.ui.IntroScreen = GameScenes.Child(a.ui.gameObject, "Intro");
            a.ui.IntroScreen.SetActive(false);

            a.stats = new GameObject("SurvStats").AddComponent<SurvStatsManager>();
            // The starting currency, a serialized private field set in the inspector
            typeof(SurvStatsManager).GetField("currency", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(a.stats, money);
            a.stats.currencyPerKill = 10;
            a.stats.currencyPerHit = 1;
            a.stats.uiManager = a.ui;
            a.stats.survScoreChange = a.stats.gameObject.AddComponent<SurvScoreChange>();
            a.stats.survScoreChange.increaseScoreColor = Color.blue;
            a.stats.survScoreChange.spawnPos = GameScenes.Child(a.stats.gameObject, "ScorePos").transform;
            GameObject score = Engine.Prefab("ScoreText");
            score.AddComponent<TextMesh>();
            a.stats.survScoreChange.gui_Text = score.transform;
            a.ui.statsManager = a.stats;

            a.levels = new GameObject("LevelManager") { tag = "LevelManager" }.AddComponent<LevelManager>();
            a.levels.mobCountManagement = new MobCountManagement { INITEnemiesToSpawn = 2, moreEnemiesPerRound = 1 };
            a.levels.uIManager = a.ui;
            a.ui.levelManger = a.levels;

            GameObject node = a.node = Engine.Prefab("ShellNode");
            BaseMobScript mob = node.AddComponent<BaseMobScript>();
            mob.maxHealth = mob.survHealth = 100;
            mob.moveSpeed = 20;
            mob.dieOnCollision = mob.damageOnCollision = true;
            mob.collisionDamage = 10;
            mob.DamageTextGO = Engine.Prefab("DamageText");
            mob.deathExplosion = Engine.Prefab("Explosion");
            node.AddComponent<NavMeshAgent>();
            node.AddComponent<SphereCollider>().isTrigger = true;
            node.AddComponent<BaseMobDeath>();

            a.spawns = new GameObject("SpawnManager").AddComponent<SpawnManager>();
            a.spawns.spawnGlobalCD = 0.5f;
            a.spawns.spawnDelayBetweenRounds = 3;
            a.spawns.levelManager = a.levels;
            a.spawns.roomLogic = feet;
            a.spawns.LevelsOneToFive = new SpawnChance { shell = 1 };
            a.spawns.AllRoomsInLevel = new List<Room>();
            foreach (int id in new[] { 1, 2, 3 })
            {
                float x = id == 1 ? 0 : id == 2 ? -20 : 20;
                var floor = new GameObject("Floor" + id);
                floor.transform.position = new Vector3(x, -0.5f, 0);
                floor.AddComponent<BoxCollider>().size = new Vector3(20, 1, 40);
                floor.AddComponent<FloorTile>().ThisID = id;
                EnemySpawner spawner = new GameObject("Spawner" + id).AddComponent<EnemySpawner>();
                spawner.transform.position = new Vector3(x, 1, 8);
                spawner.maxHealth = 100;
                spawner.spawnPos = GameScenes.Child(spawner.gameObject, "SpawnPos");
                spawner.spawnParticleEffect = Engine.Prefab("SpawnFX" + id);
                spawner.spawnParticleEffect.AddComponent<Fx>();
                spawner.enemies = Enumerable.Repeat(a.node, 14).ToArray();
                spawner.gameObject.SetActive(id != 2);
                a.spawners.Add(spawner);
                a.spawns.AllRoomsInLevel.Add(new Room
                {
                    RoomName = "Room" + id,
                    ThisRoomID = id,
                    isUnlocked = id != 2,
                    RoomSpawners = new List<GameObject> { spawner.gameObject },
                    AdjacentRooms = id == 2 ? new List<AdjectentRoom>() : new List<AdjectentRoom> { new AdjectentRoom { LinkName = id + "-" + (id == 1 ? 2 : 1), LinkedRoomID = id == 1 ? 2 : 1 } }
                });
            }
            new GameObject("SoundManager").AddComponent<SoundManager>();
            more?.Invoke(a);
        });
        if (start)
        {
            // The intro screen's start button
            a.ui.SetTimeScale(1);
            a.ui.Deactivate(a.ui.IntroScreen);
        }
        return a;
    }

    // The spawn effect of a spawner, made once per enemy it sends; counts its clones
    sealed class Fx : MonoBehaviour
    {
        public static readonly Dictionary<string, int> made = new Dictionary<string, int>();
        void Awake() => made[name] = made.GetValueOrDefault(name) + 1;
    }

    static int Spawned(int room) => Fx.made.GetValueOrDefault("SpawnFX" + room + "(Clone)");

    static void Node(Arena a, Vector3 at) => Object.Instantiate(a.node, at, Quaternion.identity);

    // A survival door at (-10, 1, 0) with its trigger, opening room 2
    static SurvivalDoor Door(Arena a, float cost)
    {
        SurvivalDoor door = new GameObject("Door").AddComponent<SurvivalDoor>();
        door.transform.position = new Vector3(-10, 1, 0);
        door.statsManager = a.stats;
        door.spawnManager = a.spawns;
        door.levelManager = a.levels;
        door.UIText = "Open the door: " + cost;
        door.CostToBuy = cost;
        door.IdOfRoomsToOpen = new[] { 2 };
        GameScenes.Child(door.gameObject, "Trigger").AddComponent<SurvDoorTrigger>().gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return door;
    }

    // A buff pad at (5, 1, 0): sprite (child 0), trigger (child 1), particles and the HUD icons it lights
    static BuffPad Pad(Arena a, Buff.Buffs buff, float cost, string text)
    {
        BuffPad pad = new GameObject("BuffPad").AddComponent<BuffPad>();
        pad.transform.position = new Vector3(5, 1, 0);
        pad.statsManager = a.stats;
        pad.uiManager = a.ui;
        pad.ThisBuff = buff;
        pad.CostToBuy = cost;
        pad.UIText = text;
        pad.gameObject.AddComponent<ParticleSystem>();
        GameScenes.Child(pad.gameObject, "Sprite").AddComponent<SpriteRenderer>();
        GameObject trigger = GameScenes.Child(pad.gameObject, "Trigger");
        trigger.AddComponent<SphereCollider>().isTrigger = true;
        trigger.AddComponent<BuffPadTrigger>().uiManager = a.ui;
        if (buff == Buff.Buffs.IncreaseAttackSpeed) pad.gameObject.AddComponent<AttSpeedSoftCap>();
        GameScenes.Blanks(pad);
        pad.AttackSpeedimg.enabled = false;
        return pad;
    }



    static TextMesh ScoreText(Arena a) => a.stats.survScoreChange.spawnPos.GetComponentInChildren<TextMesh>();

    // Job 33: the intro waits; then the spawner of the player's room sends the round's enemies and killing them starts round 2
    [Fact]
    public void RoundsSpawnInThePlayersRoomAndAdvance()
    {
        Arena a = Survival(start: false);
        Assert.True(a.ui.IntroScreen.activeSelf);
        Assert.Equal("Round 1", a.ui.roundCounter.text);
        TestWorld.Seconds(10);
        Assert.Equal(0, Spawned(1));

        a.ui.SetTimeScale(1);
        a.ui.Deactivate(a.ui.IntroScreen);
        TestWorld.Seconds(12);
        Assert.False(a.ui.IntroScreen.activeSelf);
        Assert.Equal(2, Spawned(1));
        Assert.Equal("Round 2", a.ui.roundCounter.text);
        Assert.Contains("OnLevelUp", a.ui.roundCounter.GetComponent<Animator>().triggersSet);
    }

    // Job 34: a kill pays currencyPerKill: the currency text and a "+10" over the player, which goes after 0.8 s
    [Fact]
    public void KillsPayCurrency()
    {
        Arena a = Survival(5, a => Node(a, new Vector3(0, 1, 0)));
        Engine.Run(3);
        Assert.Equal(1, a.stats.totalEnemiesKilled);
        Assert.Equal("15", a.ui.currency.text);
        Assert.Equal("+10", ScoreText(a).text);
        Assert.Equal(Color.blue, ScoreText(a).color);
        TestWorld.Seconds(1);
        Assert.Null(ScoreText(a));
    }

    // Job 35: at the door the prompt shows its text; buying it spends the cost, opens it and unlocks room 2's spawner
    [Fact]
    public void BuyingADoorOpensItsRooms()
    {
        SurvivalDoor door = null;
        Arena a = Survival(50, a => door = Door(a, 20));
        TestWorld.Walk(a.player, new Vector3(-10, 1, 0));
        Assert.Equal("Open the door: 20", a.Prompt.text);
        TestWorld.Press("SurvivalDoor");
        Assert.False(door.gameObject.activeSelf);
        Assert.Equal("30", a.ui.currency.text);
        Assert.Equal("-20", ScoreText(a).text);
        Assert.True(a.spawns.IsRoomUnlocked(2));
        Assert.True(a.spawners[1].gameObject.activeSelf);
        Assert.False(a.ui.PurchasableUIPrompt.activeSelf);
        // The door bought is not paid for again (issue 11, item 5)
        TestWorld.Press("SurvivalDoor");
        Assert.Equal("30", a.ui.currency.text);
    }

    // Job 36: a buff pad gives its skill for its cost, then goes dim and shut
    [Fact]
    public void BuffPadGivesItsSkillOnce()
    {
        BuffPad pad = null;
        Arena a = Survival(50, a => pad = Pad(a, Buff.Buffs.DoomBlades, 40, "Doom Blades: 40"));
        TestWorld.Walk(a.player, new Vector3(5, 1, 0));
        Assert.Equal("Doom Blades: 40", a.Prompt.text);
        TestWorld.Press("SurvivalDoor");
        Assert.True(a.player.GetComponent<Skills>().DB);
        Assert.Equal("10", a.ui.currency.text);
        Assert.False(a.ui.PurchasableUIPrompt.activeSelf);
        Assert.False(pad.transform.GetChild(1).GetComponent<SphereCollider>().enabled);
        Assert.Equal(0.5f, pad.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
        Assert.False(pad.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(a.player.inSurvBuffPad);
    }

    // Job 37: in the box's trigger the interact button buys a roll: the prompt offers the swap, then goes (issue 6, item 3)
    // as the box moves away and idles; outside the trigger the button does nothing
    [Fact]
    public void MysteryBoxRollsAndOffersASwap()
    {
        MysteryBoxData data = new MysteryBoxData { TimeToRoll = 1, TimeToPromptUI = 2, TimeToReposition = 1 };
        Arena a = Survival(0, a =>
        {
            var box = new GameObject("MysteryBox");
            box.transform.position = new Vector3(0, 1, 10);
            box.AddComponent<BoxCollider>().isTrigger = true;
            box.AddComponent<MysteryBox>().OfferedBuffs = new[] { new Buff { Name = "Overclock" } };
            StateManager states = box.AddComponent<StateManager>();
            states.SOBoxData = data;
            states.SOPlayerPerks = new PlayerPerksData();
            states.SOPlayerPerks.CurrentActivePerk.Name = "Armada";
        });
        TestWorld.Walk(a.player, new Vector3(0, 1, 10));
        Assert.True(a.player.inMysteryBox);
        TestWorld.Press("SurvivalDoor");
        Assert.Equal(MysteryBoxData.States.RollingPerk, data.GetCurrentState());
        TestWorld.Seconds(1);
        Assert.Equal(MysteryBoxData.States.PromtSwap, data.GetCurrentState());
        Assert.True(a.ui.PurchasableUIPrompt.activeSelf);
        Assert.Equal("Swap Armada With Overclock", a.Prompt.text);
        TestWorld.Seconds(2);
        Assert.Equal(MysteryBoxData.States.Repositioning, data.GetCurrentState());
        Assert.False(a.ui.PurchasableUIPrompt.activeSelf);
        TestWorld.Seconds(1);
        Assert.Equal(MysteryBoxData.States.Idle, data.GetCurrentState());
        TestWorld.Walk(a.player, new Vector3(0, 1, 0));
        Assert.False(a.player.inMysteryBox);
        TestWorld.Press("SurvivalDoor");
        Assert.Equal(MysteryBoxData.States.Idle, data.GetCurrentState());
    }

    // Job 38: a sign's prompt shows while the player is near; a hit flashes the screen red, then it fades; a new round
    // and a purchase play their sounds
    [Fact]
    public void PromptsFlashAndSounds()
    {
        GameObject sign = null;
        Arena a = Survival(100, a =>
        {
            sign = new GameObject("Sign");
            sign.transform.position = new Vector3(0, 1, -10);
            sign.AddComponent<BoxCollider>().isTrigger = true;
            SurvivalUI ui = sign.AddComponent<SurvivalUI>();
            ui.Player = a.player.gameObject;
            ui.UIElement = GameScenes.Child(sign, "Hint");
            Node(a, new Vector3(0, 1, 0));
            Node(a, new Vector3(0.5f, 1, 0));
            Pad(a, Buff.Buffs.Armada, 10, "Armada: 10");
        });
        Image flash = a.player.GetComponentInChildren<TakeDamageVisual>().DamageImage;
        Assert.False(sign.transform.GetChild(0).gameObject.activeSelf);
        Engine.Run(3);
        Assert.True(flash.color.r == 1 && flash.color.a > 0.3f);
        Assert.Contains("Play_LevelUp", AkSoundEngine.postedEvents);
        TestWorld.Seconds(2);
        Assert.True(flash.color.a <= 0);
        TestWorld.Walk(a.player, new Vector3(0, 1, -10));
        Assert.True(sign.transform.GetChild(0).gameObject.activeSelf);
        TestWorld.Walk(a.player, new Vector3(5, 1, 0));
        Assert.False(sign.transform.GetChild(0).gameObject.activeSelf);
        TestWorld.Press("SurvivalDoor");
        Assert.Contains("Play_BuySound", AkSoundEngine.postedEvents);
    }

    // Rule: enemies come from the spawners of the player's room (found under its feet) and of unlocked rooms it lists,
    // never from a locked room; round N+1 sends INIT + more * (N+1) enemies, after a pause, and no more
    [Fact]
    public void SpawnersFollowThePlayersRoomAndRoundsGrow()
    {
        Random.InitState(3);
        Arena a = Survival();
        TestWorld.Seconds(12);
        Assert.Equal("Round 2", a.ui.roundCounter.text);
        Assert.Equal((2, 0, 0), (Spawned(1), Spawned(2), Spawned(3)));
        TestWorld.Walk(a.player, new Vector3(20, 1, 0));
        for (int frame = 0; frame < 900 && a.ui.roundCounter.text != "Round 3"; frame++) Engine.Run(1);
        Assert.Equal("Round 3", a.ui.roundCounter.text);
        Assert.Equal(0, Spawned(2));
        Assert.Equal(6, Spawned(1) + Spawned(3));
        Assert.True(Spawned(3) > 0 && Spawned(1) > 2);
    }

    // Rule (issue 24, item 4): on a crate, with no floor tile under his feet, the player keeps the room of the last floor
    [Fact]
    public void ACrateUnderThePlayerKeepsHisRoom()
    {
        Arena a = Survival(0, a =>
        {
            var crate = new GameObject("Crate");
            crate.transform.position = new Vector3(20, 0.25f, 0);
            crate.AddComponent<BoxCollider>().size = new Vector3(2, 0.5f, 2);
        });
        TestWorld.Walk(a.player, new Vector3(20, 1, 5));
        TestWorld.Seconds(0.2f);
        TestWorld.Walk(a.player, new Vector3(20, 1, 0));
        TestWorld.Seconds(0.5f);
        Assert.Equal(3, a.spawns.roomLogic.currentRoomID);
        Assert.Empty(Engine.exceptions);
    }

    // Rule: a door or a pad the player cannot afford keeps shut, takes nothing and gives nothing
    [Fact]
    public void DoorsAndPadsRefuseAPlayerWhoCannotAfford()
    {
        SurvivalDoor door = null;
        BuffPad pad = null;
        Arena a = Survival(15, a =>
        {
            door = Door(a, 20);
            pad = Pad(a, Buff.Buffs.DoomBlades, 40, "Doom Blades: 40");
        });
        TestWorld.Walk(a.player, new Vector3(-10, 1, 0));
        TestWorld.Press("SurvivalDoor");
        Assert.True(door.gameObject.activeSelf);
        Assert.False(a.spawns.IsRoomUnlocked(2));
        TestWorld.Walk(a.player, new Vector3(5, 1, 0));
        TestWorld.Press("SurvivalDoor");
        Assert.False(a.player.GetComponent<Skills>().DB);
        Assert.True(pad.transform.GetChild(1).GetComponent<SphereCollider>().enabled);
        Assert.Equal("Doom Blades: 40", a.Prompt.text);
        Assert.Equal(15, a.stats.GetCurrency());
        Assert.DoesNotContain("Play_BuySound", AkSoundEngine.postedEvents);
    }

    // Rule (AttSpeedSoftCap): the attack speed pad stays open, each purchase cuts the fire delay by 15% and raises the
    // cost by half (rounded down), and the prompt shows the new cost
    [Fact]
    public void AttackSpeedPadGrowsDearer()
    {
        BuffPad pad = null;
        Arena a = Survival(100, a => pad = Pad(a, Buff.Buffs.IncreaseAttackSpeed, 10, "Fire faster: 10"));
        float rate = a.player.attackRate;
        TestWorld.Walk(a.player, new Vector3(5, 1, 0));
        TestWorld.Press("SurvivalDoor");
        Assert.Equal(rate * 0.85f, a.player.attackRate, 4);
        Assert.True(pad.AttackSpeedimg.enabled);
        Assert.True(pad.transform.GetChild(1).GetComponent<SphereCollider>().enabled);
        TestWorld.Press("SurvivalDoor");
        Assert.Equal(rate * 0.85f * 0.85f, a.player.attackRate, 4);
        Assert.Equal(75, a.stats.GetCurrency());
        TestWorld.Walk(a.player, new Vector3(0, 1, 0));
        TestWorld.Walk(a.player, new Vector3(5, 1, 0));
        Assert.Equal("Fire faster: 22", a.Prompt.text);
    }
}
