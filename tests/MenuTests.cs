using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    // Job 1: slot 1 shows the shipped blank slot's name; a new save in it is named, written to its file in the persistent
    // data folder, not the game's data folder (issue 23, item 7), and the hub loads
    [Fact]
    public void NewSaveIsNamedWrittenAndStarted()
    {
        MainMenu menu = TestWorld.Menu();
        Assert.Equal("Save_Slot_1", menu.slot1Name.text);
        menu.SelectFile1();
        menu.fileNameUI.text = "Ada";
        menu.StartGame();
        Engine.Run(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("\"name\":\"Ada\"", File.ReadAllText(Application.persistentDataPath + "/StatsTracker.json"));
        // No script threw in the menu, which has no player (issue 11, item 8)
        Assert.Empty(Engine.exceptions);
    }

    // Slot 2 writes StatsTracker1.json and slot 3 StatsTracker2.json, slot 1 is not written, and the next start reads them back
    [Fact]
    public void EachSlotWritesAndReadsItsOwnFile()
    {
        MainMenu menu = TestWorld.Menu();
        menu.SelectFile2();
        menu.fileNameUI2.text = "Bea";
        menu.StartGame();
        Engine.Run(2);
        menu = Restart();
        menu.SelectFile3();
        menu.fileNameUI3.text = "Cy";
        menu.StartGame();
        Engine.Run(2);
        Assert.Equal(new[] { "Bea", "Cy" }, new[] { Read(2).name, Read(3).name });
        Assert.False(Saved(1));
        menu = Restart();
        Assert.Equal(new[] { "Save_Slot_1", "Bea", "Cy" }, new[] { menu.slot1Name.text, menu.slot2Name.text, menu.slot3Name.text });
    }

    // A name of one character or less closes the naming UI: nothing is written and the menu stays
    [Fact]
    public void TooShortNameClosesTheNamingUI()
    {
        MainMenu menu = TestWorld.Menu();
        menu.SelectFile1();
        Assert.True(menu.newFileUI.gameObject.activeSelf);
        Assert.True(menu.textNewFile.enabled);
        menu.fileNameUI.text = "A";
        menu.StartGame();
        Engine.Run(2);
        Assert.False(menu.newFileUI.gameObject.activeSelf);
        Assert.False(menu.textNewFile.enabled);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Saved(1));
    }

    // Delete resets the slot's own file and the slot asks for a name again; a delete writes its own slot's file only,
    // after another delete (issue 6, item 7) or a slot picked and closed by a one-character name (issue 11, item 4)
    [Fact]
    public void DeleteResetsEachSlotsOwnFile()
    {
        MainMenu menu = MenuWith(2, s => { s.name = "Bea"; s.enemiesKilledCounter = 9; }, 3, s => { s.name = "Cy"; s.level1 = true; });
        menu.SelectFile1();
        menu.fileNameUI.text = "Q";
        menu.StartGame();
        JsonStatsManager slots = Object.FindObjectOfType<JsonStatsManager>();
        slots.DeleteFile2();
        slots.DeleteFile3();
        Assert.False(Saved(1));
        Assert.Equal(("Save_Slot_2", 0), (Read(2).name, Read(2).enemiesKilledCounter));
        Assert.Equal(("Save_Slot_3", false), (Read(3).name, Read(3).level1));
        menu.SelectFile2();
        Engine.Run(2);
        Assert.True(menu.newFileUI2.gameObject.activeSelf);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    // The slot's play time carries on from its file and its label shows it as hours:minutes:seconds
    [Fact]
    public void PlayTimeCarriesOnAndShowsOnTheSlotLabel()
    {
        MainMenu menu = MenuWith(2, s => { s.name = "Bea"; s.timePlayed = "1:02:05"; s.totalTime = 3725f; });
        Assert.Equal("Time Played: 1:02:05", menu.slot2Timer.text);
        menu.SelectFile2();
        Engine.Run(2);
        TestWorld.Seconds(2.5f);
        Object.FindObjectOfType<PauseMenu>().SaveGame();
        Assert.Equal("Time Played: 1:02:07", Restart().slot2Timer.text);
    }

    // Job 2: the power demo, started from the menu through the loading screen, gives its skills and damage in the hub
    [Fact]
    public void PowerDemoLoadoutIsOnThePlayer()
    {
        TestWorld.Menu().LoadPowerDemo();
        Player player = EnterHub();
        Assert.Equal("O PL PUtV TB", SkillsOn(player));
        Assert.Equal(65f, player.damage);
    }

    // The other loadouts give their own skills, damage and base fire rate
    [Theory]
    [InlineData("utility", "HM O TF WD", 50f, 0.4f)]
    [InlineData("vitality", "AU GR HM PL", 60f, 0.32f)]
    public void UtilityAndVitalityLoadouts(string loadout, string skills, float damage, float baseAttackRate)
    {
        MainMenu menu = TestWorld.Menu();
        if (loadout == "utility") menu.LoadUtilDemo();
        if (loadout == "vitality") menu.LoadVitDemo();
        Player player = EnterHub();
        Assert.Equal(skills, SkillsOn(player));
        Assert.Equal(damage, player.damage);
        Assert.Equal(baseAttackRate, player.baseAttackRate, 3);
    }

    // Back in the main menu after a demo (the pause menu's Exit), a new save takes its name from the menu shown now and
    // a slot start gets no loadout
    [Fact]
    public void NewSaveAfterADemoHasItsNameAndNoLoadout()
    {
        TestWorld.Menu().LoadPowerDemo();
        EnterHub();
        Object.FindObjectOfType<PauseMenu>().ExitGame();
        Engine.Run(2);
        MainMenu menu = Object.FindObjectOfType<MainMenu>();
        menu.SelectFile1();
        menu.fileNameUI.text = "Ada";
        menu.StartGame();
        Player player = EnterHub();
        Assert.Equal("Ada", Read(1).name);
        Assert.Equal(("", 50f), (SkillsOn(player), player.damage));
    }

    // Job 3: the menu camera moves between the screens, the survival button sounds, Quit quits, and the stick puts the
    // gamepad focus on the screen's first button once, until the screen is shown again
    [Fact]
    public void MenuScreensQuitAndGamepadFocus()
    {
        MainMenu menu = TestWorld.Menu();
        menu.AnimatetoSettings();
        Assert.Equal((1f, 0f), (menu.CameraObject.GetFloat("AnimatetoPos1"), menu.CameraObject2.GetFloat("AnimatetoPos2")));
        menu.AnimatetoOptions();
        Assert.Equal((0f, 1f), (menu.CameraObject2.GetFloat("AnimatetoPos1"), menu.CameraObject.GetFloat("AnimatetoPos3")));
        menu.AnimatetoScreen1();
        Assert.Equal((1f, 1f), (menu.CameraObject.GetFloat("AnimatetoPos1"), menu.CameraObject2.GetFloat("AnimatetoPos2")));
        menu.AnimatingtoMainScreen();
        Assert.Equal((0f, 0f), (menu.CameraObject2.GetFloat("AnimatetoPos1"), menu.CameraObject.GetFloat("AnimatetoPos2")));
        Assert.Equal("Play_Back", AkSoundEngine.postedEvents.Last());
        int posted = AkSoundEngine.postedEvents.Count;
        menu.SurvivalModeStart();
        Assert.Equal(new[] { "Play_Accept" }, AkSoundEngine.postedEvents.Skip(posted));
        Application.quitRequested = false;
        menu.QuitApplication();
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;

        EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject screen = new GameObject("Screen");
        SelectInputs focus = screen.AddComponent<SelectInputs>();
        focus.eventSystem = events;
        focus.selectedObject = GameScenes.Child(screen, "PlayButton");
        GameObject other = GameScenes.Child(screen, "OtherButton");
        Engine.Run(1);
        Assert.Null(events.currentSelectedGameObject);
        try
        {
            Input.SetAxis("Vertical", 1f);
            Engine.Run(1);
            Assert.Same(focus.selectedObject, events.currentSelectedGameObject);
            events.SetSelectedGameObject(other);
            Engine.Run(1);
            Assert.Same(other, events.currentSelectedGameObject);
            screen.SetActive(false);
            screen.SetActive(true);
            Engine.Run(1);
            Assert.Same(focus.selectedObject, events.currentSelectedGameObject);
        }
        finally
        {
            Input.SetAxis("Vertical", 0f);
        }
    }

    // Job 4: the loading screen shows the level's name and a tip, fills its bar and percentage while the scene loads
    // (issue 6, item 6), then the scene loads and the kept panel is still up
    [Fact]
    public void LoadingScreenShowsLevelTipAndProgress()
    {
        LoadingScreen loading = TestWorld.Menu().LoadingScript;
        loading.loadingScreen.SetActive(false);
        loading.loadingScreen.AddComponent<DoNotDestroyOnLoad>();
        UnityEngine.Random.InitState(4);
        loading.LoadLevelASync(10);
        Assert.Equal("Systolis (Survival)", loading.levelText.text);
        Assert.NotEqual("", loading.tipText.text);
        Engine.Run(1);
        Assert.True(loading.loadingScreen.activeSelf);
        TestWorld.Seconds(5f);
        float shown = 0f;
        for (int i = 0; i < 10 && SceneManager.GetActiveScene().buildIndex == 0; i++)
        {
            Assert.True(loading.LoadingBar.value >= shown);
            shown = loading.LoadingBar.value;
            Engine.Run(1);
        }
        Assert.Equal("Systolis (Survival)", SceneManager.GetActiveScene().name);
        Assert.InRange(loading.LoadingBar.value, 0.5f, 1f);
        Assert.Equal(loading.LoadingBar.value * 100f + "%", loading.progressText.text);
        Assert.True(loading.loadingScreen.activeInHierarchy);
    }

    // Job 5: a saved slot entered from the menu brings back its stat tiers, skills, finished levels and skin in the hub
    [Fact]
    public void SavedSlotComesBackWhenTheHubLoads()
    {
        MainMenu menu = MenuWith(1, s =>
        {
            s.name = "Bo";
            s.red = false;
            s.blue = true;
            s.hTiers[0] = s.hTiers[1] = s.dTiers[0] = true;
            s.PL = true;
            s.level1 = true;
        });
        menu.SelectFile1();
        Engine.Run(3);
        Player player = Object.FindObjectOfType<Player>();
        Assert.Equal((225f, 225f, 55f), (player.maxHealth, player.currentHealth, player.damage));
        Assert.Equal("PL", SkillsOn(player));
        Assert.True(Object.FindObjectOfType<SaveGame>().lvl1Done);
        Assert.Equal("Blue", player.GetComponent<Renderer>().material.name);
        Assert.Equal(Color.blue, player.GetComponentInChildren<Light>().color);
    }

    // Job 6: the pause action pauses; Resume, Save (the blue skin is written), Load slot 1 (still blue, issue 6, item 9)
    // and Exit to the main menu
    [Fact]
    public void PauseMenuPausesSavesLoadsAndExits()
    {
        Player player = TestWorld.Level(1, () => new GameObject("EventSystem").AddComponent<EventSystem>());
        PauseMenu pause = Object.FindObjectOfType<PauseMenu>();
        GameObject panel = pause.transform.GetChild(0).gameObject;
        InputAction.Press("Pause");
        Engine.Run(1);
        InputAction.Release("Pause");
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Same(pause.InitButtonToSelect, EventSystem.current.currentSelectedGameObject);
        pause.ResumeGame();
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Object.FindObjectOfType<SaveGame>().SaveBlueSkin();
        pause.SaveGame();
        Assert.Equal(("Tester", true, false), (Read(1).name, Read(1).blue, Read(1).red));
        pause.LoadGame();
        Assert.True(pause.transform.GetChild(1).gameObject.activeSelf);
        pause.SelectSavedFile1();
        Engine.Run(1);
        Assert.False(pause.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Blue", player.GetComponent<Renderer>().material.name);
        Assert.Equal(Color.blue, player.GetComponentInChildren<Light>().color);

        pause.ExitGame();
        Engine.Run(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    // The game started again on the same data folder, as a player relaunching it
    static MainMenu Restart()
    {
        GameScenes.Start(Application.persistentDataPath);
        return Object.FindObjectOfType<MainMenu>();
    }

    // The game started on a fresh data folder holding slots saved earlier: each slot number's blank file as `edit` changes it
    static MainMenu MenuWith(int slot, Action<JsonStatsManager.Stats> edit, int slot2 = 0, Action<JsonStatsManager.Stats> edit2 = null)
    {
        string folder = Path.Combine(Path.GetTempPath(), "nodesiege-tests", Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        foreach (var (n, change) in new[] { (slot, edit), (slot2, edit2) }.Where(s => s.Item1 > 0))
        {
            var stats = JsonUtility.FromJson<JsonStatsManager.Stats>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", FileOf(n))));
            change(stats);
            File.WriteAllText(Path.Combine(folder, FileOf(n)), JsonUtility.ToJson(stats));
        }
        GameScenes.Start(folder);
        return Object.FindObjectOfType<MainMenu>();
    }

    static string FileOf(int slot) => slot == 1 ? "StatsTracker.json" : "StatsTracker" + (slot - 1) + ".json";

    static bool Saved(int slot) => File.Exists(Path.Combine(Application.persistentDataPath, FileOf(slot)));

    static JsonStatsManager.Stats Read(int slot) => JsonUtility.FromJson<JsonStatsManager.Stats>(File.ReadAllText(Path.Combine(Application.persistentDataPath, FileOf(slot))));

    // Waits out the loading screen until the hub is up, then lets the player's scripts run a frame
    static Player EnterHub()
    {
        for (int i = 0; i < 400 && SceneManager.GetActiveScene().buildIndex != 1; i++) Engine.Run(1);
        Engine.Run(2);
        return Object.FindObjectOfType<Player>();
    }

    // The skills the player has, by their short names in the skill tree
    static string SkillsOn(Player player)
    {
        Skills skills = player.GetComponent<Skills>();
        return string.Join(" ", typeof(Skills).GetFields().Where(f => f.FieldType == typeof(bool) && f.Name.Length <= 4 && (bool)f.GetValue(skills)).Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
    }
}
