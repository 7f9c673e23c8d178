using System.Collections.Generic;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    // Job 23: walking into a portal carries the player to its other end once the portal's delay has passed
    [Fact]
    public void PortalCarriesThePlayerToItsOtherEnd()
    {
        CooldownPortal a = null, b = null;
        Player player = TestWorld.Level(4, () => (a, b) = Portals());
        Put(player, a.transform.position);
        TestWorld.Seconds(0.3f);
        At(a.transform.position, player);
        TestWorld.Seconds(0.3f);
        At(b.transform.position, player);
    }

    // Rule: after a jump both ends show their cooldown and send nobody anywhere until it has run out
    [Fact]
    public void PortalCooldownHoldsBothEndsUntilItRunsOut()
    {
        CooldownPortal a = null, b = null;
        Player player = TestWorld.Level(4, () => (a, b) = Portals());
        Put(player, a.transform.position);
        TestWorld.Seconds(0.5f);
        At(b.transform.position, player);
        Assert.True(a.FloatingCooldownText.gameObject.activeSelf);
        Assert.Equal("3", b.FloatingCooldownText.text);

        Put(player, new Vector3(0, 1, -10));
        Put(player, b.transform.position);
        TestWorld.Seconds(0.6f);
        At(b.transform.position, player);
        Put(player, a.transform.position);
        TestWorld.Seconds(0.6f);
        At(a.transform.position, player);
        Assert.Equal("2", a.FloatingCooldownText.text);

        TestWorld.Seconds(2f);
        Assert.False(a.FloatingCooldownText.gameObject.activeSelf);
        Assert.False(b.FloatingCooldownText.gameObject.activeSelf);
        Put(player, new Vector3(0, 1, -10));
        Put(player, b.transform.position);
        TestWorld.Seconds(0.6f);
        At(a.transform.position, player);
    }

    // Job 24: the trial's timer counts down from its start point and is put away when the end point is reached in time
    [Fact]
    public void TimedTrialCountsDownUntilTheEndIsReached()
    {
        TimedTrial trial = null;
        Player player = TestWorld.Level(5, () => trial = Trial(10f));
        Assert.False(trial.timerText.enabled);
        Put(player, trial.startPoint.transform.position);
        TestWorld.Seconds(2f);
        Assert.True(trial.timerText.enabled);
        Assert.Equal("8", trial.timerText.text);
        Put(player, trial.endPoint.transform.position);
        TestWorld.Seconds(10f);
        Assert.False(trial.timerText.enabled);
        Assert.False(trial.outOfTimeUI.activeSelf);
    }

    // Rule: when a timer runs out the trial shows "Out of Time" (issue 6 item 11: the text under its inactive panel),
    // and a timer trigger's timed objects and the trigger itself go away
    [Fact]
    public void RunningOutOfTimeEndsTheTrialAndTheTimedObjects()
    {
        TimedTrial trial = null;
        TimerManager timer = null;
        Player player = TestWorld.Level(5, () =>
        {
            trial = Trial(3f);
            timer = new GameObject("TimedBridge").AddComponent<TimerManager>();
            timer.enemyTimer = 5f;
            timer.timerText = new GameObject("EnemyTimerText").AddComponent<TextMeshProUGUI>();
            timer.objectsToDestroy = new List<GameObject> { new GameObject("Platform1"), new GameObject("Platform2") };
            Trigger(GameScenes.Child(timer.gameObject, "TimerTrigger"), new Vector3(0, 1, 20)).AddComponent<TimerTrigger>();
        });
        GameObject timerTrigger = timer.transform.GetChild(0).gameObject;
        Assert.False(timer.objectsToDestroy[0].activeSelf);

        Put(player, trial.startPoint.transform.position);
        Put(player, timerTrigger.transform.position);
        Assert.True(timer.objectsToDestroy.TrueForAll(o => o.activeSelf));
        Assert.True(timer.timerText.enabled);
        Assert.Equal("5", timer.timerText.text);

        TestWorld.Seconds(3.2f);
        Assert.True(trial.outOfTimeUI.activeSelf);
        Assert.Equal("Out of Time", trial.outOfTimeUI.GetComponentInChildren<Text>().text);
        Assert.False(trial.timerText.enabled);
        Assert.True(timer.objectsToDestroy[1].activeSelf);

        TestWorld.Seconds(2f);
        Assert.False(timer.objectsToDestroy.Exists(o => o.activeSelf));
        Assert.False(timer.timerText.enabled);
        Assert.False(timerTrigger.activeSelf);
    }

    // Job 25: the objective panel holds the level until Start, the objective shows on entering its area, the end
    // portal opens once the enemies are gone and entering it ends the level in the demo's end scene
    [Fact]
    public void ObjectivesAndTheEndOfALevel()
    {
        DisplayActiveObjective objective = null;
        EndLevelAfterDestroy end = null;
        BeatLevel beat = null;
        GameObject panel = null;
        Player player = TestWorld.Level(3, () =>
        {
            panel = new GameObject("ObjectivePanel");
            panel.AddComponent<StartObjectiveUI>();
            objective = Trigger(new GameObject("ObjectiveArea"), new Vector3(10, 1, 0)).AddComponent<DisplayActiveObjective>();
            GameScenes.Blanks(objective);
            end = new GameObject("EndLevel").AddComponent<EndLevelAfterDestroy>();
            end.enemies = new List<GameObject> { new GameObject("Node1"), new GameObject("Node2") };
            end.EndPortalDialogue = new ConversationData();
            end.endPortal = Trigger(new GameObject("EndPortal"), new Vector3(0, 1, 30));
            beat = TestWorld.EndPortal(end.endPortal.AddComponent<BeatLevel>(), 1);
        });
        Assert.Equal(0f, Time.timeScale);
        panel.GetComponent<StartObjectiveUI>().StartLevel();
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Assert.False(objective.questDetails.enabled);
        Put(player, objective.transform.position);
        Assert.True(objective.questDetails.enabled);
        Assert.Equal("Objective Text Level1", objective.questDetails.text);

        GameObject last = end.enemies[1];
        Object.Destroy(end.enemies[0]);
        TestWorld.Seconds(1.1f);
        Assert.False(end.endPortal.activeSelf);
        Object.Destroy(last);
        TestWorld.Seconds(2.1f);
        Assert.True(beat.gameObject.activeSelf);
        Assert.True(end == null);

        Put(player, beat.transform.position);
        Assert.True(player.lockControls);
        TestWorld.Seconds(3f);
        Assert.True(beat.Fade.activeSelf);
        TestWorld.Seconds(8f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(2);
        // No script throws in the end scene, which has no player (issue 11, item 8)
        Assert.Empty(Engine.exceptions);
    }

    // Job 26: raising a room's event locks its boundaries and wakes its spawners for the time to survive, then frees it
    [Fact]
    public void SurviveInRoomLocksTheRoomForItsTime()
    {
        SurviveInRoom room = null, other = null;
        TestWorld.Level(6, () =>
        {
            room = Room(2, new Vector3(0, 1, 20));
            other = Room(3, new Vector3(0, 1, -20));
        });
        Assert.False(room.BoundariesList[0].enabled);
        room.EventTest();
        Assert.True(room.BoundariesList.TrueForAll(c => c.enabled));
        Assert.True(room.SpawnersList[0].activeSelf);
        Assert.False(other.BoundariesList[0].enabled);
        Assert.False(other.SpawnersList[0].activeSelf);

        TestWorld.Seconds(9.5f);
        Assert.True(room.BoundariesList[1].enabled);
        TestWorld.Seconds(1f);
        Assert.False(room.BoundariesList.Exists(c => c.enabled));
        Assert.False(room.SpawnersList[0].activeSelf);
    }

    // Job 39: the achievements script stays across scenes and unlocks (stored to Steam) and locks an achievement
    [Fact]
    public void SteamAchievementsUnlockAndLock()
    {
        const string id = "ACH_LEVEL_TESTS";
        SteamUserStats.achievements.Remove(id);
        SteamUserStats.stored.Remove(id);
        MainMenu menu = TestWorld.Menu();
        Engine.Build(() => new GameObject("SteamAchievements").AddComponent<SteamAchievements>());
        menu.SelectFile1();
        menu.fileNameUI.text = "Tester";
        menu.StartGame();
        Engine.Run(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        SteamAchievements steam = SteamAchievements.script;
        Assert.True(steam != null && steam.gameObject.activeInHierarchy);
        Assert.False(steam.GetAchievementStatus(id));
        steam.UnlockAchievement(id);
        Assert.True(SteamUserStats.stored[id]);
        Assert.True(steam.GetAchievementStatus(id));
        steam.LockAchivement(id);
        Assert.False(SteamUserStats.achievements[id]);
        Assert.False(steam.GetAchievementStatus(id));
    }

    // Job 40: kills are added to the counts kept in PlayerPrefs, going on from the counts kept by earlier play
    [Fact]
    public void KillCountsAreKeptInPlayerPrefs()
    {
        PlayerPrefs.SetInt("Enemies Killed", 10);
        PlayerPrefs.SetInt("Tank Nodes Killed", 2);
        PlayerPrefs.SetInt("Leeches Killed", 0);
        TestWorld.Menu();
        StatsManager stats = GameObject.Find("SaveManager").AddComponent<StatsManager>();
        Engine.Run(1);
        stats.AddEnemiesKilled("TankNode");
        stats.AddEnemiesKilled("Leech");
        stats.AddEnemiesKilled("Boss");
        Assert.Equal(13, PlayerPrefs.GetInt("Enemies Killed", 0));
        Assert.Equal(3, PlayerPrefs.GetInt("Tank Nodes Killed", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Leeches Killed", 0));
    }

    // Job 41: the background sprite is scaled to fill the main camera's width, and follows the camera's size
    [Fact]
    public void BackgroundFitsTheCameraWidth()
    {
        TestWorld.Menu();
        Camera camera = null;
        SpriteRenderer background = null;
        Engine.Build(() =>
        {
            camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.orthographicSize = 5f;
            background = new GameObject("Background").AddComponent<SpriteRenderer>();
            background.sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(4, 2, 0)), texture = new Texture2D(40, 20, TextureFormat.RGBA32, false) };
            background.gameObject.AddComponent<FitToWidth>();
        });
        Engine.Run(1);
        float width = 10f * Screen.width / Screen.height;
        Assert.Equal(width / 4f, background.transform.localScale.x, 3);
        Assert.Equal(width / 4f, background.transform.localScale.y, 3);
        Assert.Equal(FilterMode.Point, background.sprite.texture.filterMode);
        camera.orthographicSize = 10f;
        Engine.Run(1);
        Assert.Equal(width / 2f, background.transform.localScale.x, 3);
    }

    // Two cooldown portals leading to each other, sharing one settings asset: half a second's delay, 3 s cooldown
    static (CooldownPortal, CooldownPortal) Portals()
    {
        var settings = new CooldownPortalSettings { TeleportDelay = 0.5f, PortalCooldown = 3f };
        CooldownPortal a = Portal("PortalA", new Vector3(10, 1, 0), settings);
        CooldownPortal b = Portal("PortalB", new Vector3(-10, 1, 10), settings);
        a.EndLocation = b.transform;
        b.EndLocation = a.transform;
        return (a, b);
    }

    static CooldownPortal Portal(string name, Vector3 position, CooldownPortalSettings settings)
    {
        var portal = Trigger(new GameObject(name), position).AddComponent<CooldownPortal>();
        portal.CooldownPortalSettings = settings;
        portal.FloatingCooldownText = GameScenes.Child(portal.gameObject, "CooldownText").AddComponent<TextMesh>();
        portal.FloatingCooldownText.gameObject.SetActive(false);
        portal.Enable();
        return portal;
    }

    // A timed trial: start and end points the player runs through, the timer text and the out-of-time panel's text
    static TimedTrial Trial(float seconds)
    {
        var trial = new GameObject("TimedTrial").AddComponent<TimedTrial>();
        trial.timer = seconds;
        trial.startPoint = Trigger(new GameObject("TrialStart"), new Vector3(20, 1, 0));
        trial.startPoint.AddComponent<TimedTrialTrigger>();
        trial.endPoint = Trigger(new GameObject("TrialEnd"), new Vector3(40, 1, 0));
        trial.endPoint.AddComponent<TimedTrialTrigger>();
        trial.timerText = new GameObject("TimerText").AddComponent<Text>();
        trial.outOfTimeUI = new GameObject("OutOfTimePanel");
        GameScenes.Child(trial.outOfTimeUI, "Text").AddComponent<Text>();
        return trial;
    }

    // A room whose two boundary walls are open and whose spawner sleeps until its event
    static SurviveInRoom Room(int id, Vector3 position)
    {
        var room = new GameObject("Room" + id).AddComponent<SurviveInRoom>();
        room.EventID = id;
        room.TimeToSurvive = 10f;
        for (int i = 0; i < 2; i++)
        {
            var wall = new GameObject("Boundary").AddComponent<BoxCollider>();
            wall.transform.position = position + new Vector3(5 * i, 0, 0);
            wall.enabled = false;
            room.BoundariesList.Add(wall);
        }
        var spawner = new GameObject("Spawner");
        spawner.SetActive(false);
        room.SpawnersList.Add(spawner);
        return room;
    }

    static GameObject Trigger(GameObject go, Vector3 position)
    {
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(2, 2, 2);
        box.isTrigger = true;
        return go;
    }

    // The player arrives at a place and the physics has a few steps to notice
    static void Put(Player player, Vector3 position)
    {
        player.transform.position = position;
        Engine.Run(3);
    }

    static void At(Vector3 expected, Player player)
    {
        Assert.True(Vector3.Distance(expected, player.transform.position) < 0.05f, "player at " + player.transform.position + ", expected " + expected);
    }
}
