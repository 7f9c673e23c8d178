using System;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

// The scenes the tests play in, built by the example's GameScenes as the game's own scenes are
public static class TestWorld
{
    // Scene 0, the main menu, on a fresh world with a data folder of its own
    public static MainMenu Menu()
    {
        GameScenes.Start(Path.Combine(Path.GetTempPath(), "nodesiege-tests", Guid.NewGuid().ToString()));
        return UnityEngine.Object.FindObjectOfType<MainMenu>();
    }

    // The player's way into a level: slot 1 named "Tester" in the menu, started, then scene `index` loaded with what
    // `build` adds to it (enemies, pads, triggers...); the level has run its first frames
    public static Player Level(int index = 1, Action build = null)
    {
        MainMenu menu = Menu();
        menu.SelectFile1();
        menu.fileNameUI.text = "Tester";
        menu.StartGame();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == index && index != 1) GameScenes.Level();
            if (scene.buildIndex == index) build?.Invoke();
        };
        Engine.Run(2);
        if (index != 1)
        {
            SceneManager.LoadScene(index);
            Engine.Run(2);
        }
        return UnityEngine.Object.FindObjectOfType<Player>();
    }

    // A level's end portal as the level holds it: entering it ends level `levelNumber` (BeatLevel) into the demo's end
    public static BeatLevel EndPortal(BeatLevel beat, int levelNumber)
    {
        beat.levelNumber = levelNumber;
        beat.EndDemoConvo = new ConversationData();
        beat.Fade = new GameObject("Fade");
        beat.Fade.SetActive(false);
        beat.targetLoadingScreen = new GameObject("LoadingScreen");
        GameScenes.Blanks(beat.targetLoadingScreen.AddComponent<LoadingScreen>());
        return beat;
    }

    public static void Seconds(float seconds) => Engine.Run((int)Math.Ceiling(seconds * 60f));

    // The player presses a button action and lets it go
    public static void Press(string action)
    {
        InputAction.Press(action);
        Engine.Run(2);
        InputAction.Release(action);
        Engine.Run(1);
    }

    // The player arrives at a place (put there) and stays a few frames
    public static void Walk(Player player, Vector3 to)
    {
        player.transform.position = to;
        Engine.Run(3);
    }
}
