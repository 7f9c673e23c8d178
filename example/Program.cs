// The start: plays the engine's part for the game's first scenes and clicks as a player would.
//   dotnet run --project example -- new 1 Ada      pick save slot 1, name the new save Ada, start
//   dotnet run --project example -- demo power     pick a demo loadout: power, utility or vitality
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "ExampleData");
        if (Directory.Exists(data)) Directory.Delete(data, true);
        // What the engine and the scripts log goes to the player's log, as in a built game
        TextWriter screen = Console.Out;
        Directory.CreateDirectory(data);
        using var log = new StreamWriter(Path.Combine(data, "Player.log"));
        Console.SetOut(log);
        Console.SetError(log);
        GameScenes.Start(data);
        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        screen.WriteLine("Slots: " + string.Join(" | ", new[] { menu.slot1Name, menu.slot1Timer, menu.slot2Name, menu.slot2Timer, menu.slot3Name, menu.slot3Timer }.Select(t => t.text)));

        string mode = args.Length > 0 ? args[0] : "new";
        if (mode == "new")
        {
            int slot = args.Length > 1 ? Array.IndexOf(new[] { "1", "2", "3" }, args[1]) + 1 : 1;
            if (slot < 1)
            {
                screen.WriteLine("No save slot " + args[1] + ": pick 1, 2 or 3");
                return 1;
            }
            string name = args.Length > 2 ? args[2] : "Ada";
            new Action[] { menu.SelectFile1, menu.SelectFile2, menu.SelectFile3 }[slot - 1]();
            Engine.Run(1);
            new[] { menu.fileNameUI, menu.fileNameUI2, menu.fileNameUI3 }[slot - 1].text = name;
            menu.StartGame();
        }
        else
        {
            int loadout = Array.IndexOf(new[] { "power", "utility", "vitality" }, args.Length > 1 ? args[1] : "power");
            if (loadout < 0)
            {
                screen.WriteLine("No demo loadout " + args[1] + ": pick power, utility or vitality");
                return 1;
            }
            new Action[] { menu.LoadPowerDemo, menu.LoadUtilDemo, menu.LoadVitDemo }[loadout]();
        }
        for (int i = 0; i < 1200 && SceneManager.GetActiveScene().buildIndex != 1; i++) Engine.Run(1);
        screen.WriteLine("Scene: " + SceneManager.GetActiveScene().buildIndex + " " + SceneManager.GetActiveScene().name);

        // A few seconds in the hub: move right and hold fire
        Engine.Run(30);
        InputAction.SetValue("Move", new Vector2(1, 0));
        InputAction.Press("Shoot");
        Engine.Run(120);
        InputAction.Release("Shoot");
        InputAction.SetValue("Move", new Vector2(0, 0));
        Engine.Run(30);

        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        Skills skills = player.GetComponent<Skills>();
        screen.WriteLine($"Player at {player.transform.position.x:f1},{player.transform.position.z:f1}: health {player.currentHealth}/{player.maxHealth}, damage {player.damage}, armour {player.armour}, attack rate {player.attackRate:f2}, speed {player.movementSpeed}");
        screen.WriteLine("Skills: " + string.Join(" ", typeof(Skills).GetFields().Where(f => f.FieldType == typeof(bool) && f.Name.Length <= 4 && (bool)f.GetValue(skills)).Select(f => f.Name)));
        screen.WriteLine("Bullets in flight: " + GameObject.FindGameObjectsWithTag("PlayerBullet").Length);
        foreach (string file in Directory.GetFiles(data, "*.json").OrderBy(f => f)) screen.WriteLine(Path.GetFileName(file) + ": " + File.ReadAllText(file).Substring(0, 80) + "...");
        screen.WriteLine("Script errors logged: " + Engine.exceptions.Count + " (see " + Path.Combine(data, "Player.log") + ")");
        return 0;
    }
}
