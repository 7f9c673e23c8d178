// The host's part for the game's first scenes, shared by the example and the tests: the build settings' scene list,
// the shipped blank save files as the game's data folder and a data folder of its own for the saves, and scenes 0 (main
// menu) and 1 (hub) built as the Unity scenes hold them. Engine scenes are not written: inspector references that only
// hold art are blank placeholders.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameScenes
{
    public static readonly string[] BuildScenes = { "MainMenu", "Hub", "DemoEnd", "Circuit System", "Solid State", "Operation: Turbulence", "Bit Cache", "BladeWay", "Assembly Circuit", "Toxic Drive", "Systolis (Survival)" };

    // The LoadoutData asset: one for the whole game, as an asset is
    public static LoadoutData Loadout;

    // A fresh world on the stand-in engine whose saves live in dataFolder (the persistent data path); scene 0 is loaded
    // and has run its first frame
    public static void Start(string dataFolder)
    {
        Engine.Reset();
        Directory.CreateDirectory(dataFolder);
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "Data"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataFolder);
        Loadout = new LoadoutData();
        SceneManager.SetBuildScenes(BuildScenes);
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 0) Menu();
            if (scene.buildIndex == 1) Level();
        };
        SceneManager.LoadScene(0);
        Engine.Run(2);
    }

    // Scene 0: the save manager, the skins, the menu with its slot texts and name fields, the loading screen
    static void Menu()
    {
        var saves = new GameObject("SaveManager");
        saves.AddComponent<SaveGame>();
        saves.AddComponent<JsonStatsManager>();
        SkinManager skins = new GameObject("SkinManager").AddComponent<SkinManager>();
        skins.playerSkins = new[] { new Material { name = "Red" }, new Material { name = "Blue" } };
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.SOLoadoutData = Loadout;
        menu.newFileUI = NameField(menu, "NewFile1");
        menu.newFileUI2 = NameField(menu, "NewFile2");
        menu.newFileUI3 = NameField(menu, "NewFile3");
        menu.LoadingScript = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
        Blanks(menu);
        Blanks(menu.LoadingScript);
    }

    // An input field as TextMeshPro lays it out: Text Area with Caret, Placeholder and Text
    static TMP_InputField NameField(MainMenu menu, string name)
    {
        var field = Child(menu.gameObject, name).AddComponent<TMP_InputField>();
        GameObject area = Child(field.gameObject, "Text Area");
        Child(area, "Caret");
        Child(area, "Placeholder").AddComponent<TextMeshProUGUI>();
        Child(area, "Text").AddComponent<TextMeshProUGUI>();
        return field;
    }

    // Scene 1, and what every level holds: the game's events and mode, the pause menu, the player and the camera over it
    public static void Level()
    {
        new GameObject("GameEvents").AddComponent<GameEvents>();
        new GameObject("GameManager").AddComponent<GameManager>();
        var pause = new GameObject("PauseMenu");
        Child(pause, "PausePanel");
        Child(pause, "SavedFiles");
        Blanks(pause.AddComponent<PauseMenu>());
        Player(new Vector3(0, 1, 0));
        var camera = new GameObject("PlayerCamera") { tag = "PlayerCamera" };
        camera.transform.position = new Vector3(0, 20, -10);
        camera.AddComponent<Camera>();
        Blanks(camera.AddComponent<PlayerCamera>());
    }

    // The player as its prefab holds it: body, collider, skin, the stat trees, the bullet it fires, what its skills and
    // power-ups spawn, its HUD with the damage flash, and the drop table every enemy rolls on its death
    public static Player Player(Vector3 position)
    {
        var go = new GameObject("Player") { tag = "Player", layer = 10 };
        go.transform.position = position;
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.drag = 5f;
        go.AddComponent<SphereCollider>();
        go.AddComponent<MeshRenderer>();
        Child(go, "Light").AddComponent<Light>();
        Player player = go.AddComponent<Player>();
        player.maxHealth = 175f;
        player.baseArmour = 15f;
        player.baseMovementSpeed = 2f;
        player.baseAttackRate = 0.4f;
        player.baseDamage = 50f;
        player.baseCriticalChance = 5f;
        player.baseCriticalDamage = 1.75f;
        foreach (var tree in new[] { player.healthTree, player.armourTree, player.movementTree, player.rateOfFireTree, player.damageTree, player.cCritTree, player.dCritTree })
        {
            tree.AddRange(new bool[10]);
        }
        var flash = Child(go, "DamageFlash").AddComponent<TakeDamageVisual>();
        flash.damageFlashColor = new Color(1f, 0f, 0f, 0.5f);
        Blanks(flash);
        Child(go, "Drops").AddComponent<RandomDrop>();
        player.spawningLoc = Child(go, "Spawn").transform;
        player.spawningLoc.SetParent(null);
        player.bulletSpawnPoint = Child(go, "BulletSpawn");
        player.bullet = Engine.Prefab("Bullet");
        player.bullet.tag = "PlayerBullet";
        player.bullet.AddComponent<Shoot>().sparks = Engine.Prefab("Sparks");
        player.bullet.AddComponent<SphereCollider>();
        player.bullet.AddComponent<Rigidbody>().useGravity = false;
        player.nukeDamage = 150f;
        SpawnShield shield = SkillPrefab<SpawnShield>("ForceShield", Vector3.one, true);
        (player.forceShield, shield.tag, shield.speed, shield.destroyTimer) = (shield.gameObject, "Untagged", 6f, 3f);
        Skills skills = go.AddComponent<Skills>();
        skills.SOLoadoutData = Loadout;
        skills.TriBFiringLocs = new[] { Child(go, "TriBulletLeft"), Child(go, "TriBulletRight") };
        skills.DoomBladeObjects = new[] { Child(go, "DoomBlade1"), Child(go, "DoomBlade2") };
        skills.waveDashForce = 20f;
        skills.TriBullets = skills.SurvTriBullets = player.bullet;
        ArmadaShip ship = SkillPrefab<ArmadaShip>("Armada", Vector3.one);
        (skills.ArmadaShip, ship.maxHealth) = (ship.gameObject, 60f);
        skills.DoomBladeSpawnable = SkillPrefab<DoomBlades>("DoomBlade", Vector3.one * 0.3f).gameObject;
        skills.AfterburnerCollider = SkillPrefab<AfterburnerTrail>("Afterburner", Vector3.one * 0.5f).gameObject;
        skills.LashingBlitzCollider = SkillPrefab<LashingBlitz>("LashingBlitz", Vector3.one * 3f).gameObject;
        skills.PhaserLaserCollider = SkillPrefab<PhaserLaser>("PhaserLaser", new Vector3(1, 1, 20)).gameObject;
        skills.PhaserLaserCollider.GetComponent<BoxCollider>().center = new Vector3(0, 0, 10);
        TripMine mine = SkillPrefab<TripMine>("TripMine", Vector3.one);
        (skills.TripMineSpawnable, mine.ExplosionCollider) = (mine.gameObject, SkillPrefab<TripMineExplosion>("TripMineExplosion", Vector3.one * 4f, parent: mine.gameObject).gameObject);
        mine.ExplosionCollider.SetActive(false);
        skills.SonicRiftShoot = SkillPrefab<SonicRifts>("SonicRifts", new Vector3(4, 1, 4)).gameObject;
        TimeCapsule capsule = SkillPrefab<TimeCapsule>("TimeCapsule", Vector3.one * 4f, true);
        (skills.timeCapsule, capsule.explodingCollider, capsule.GetComponent<Rigidbody>().drag) = (capsule.gameObject, capsule.GetComponent<BoxCollider>(), 2f);
        capsule.explodingCollider.enabled = false;
        Blanks(player);
        Blanks(skills);
        return player;
    }

    // A prefab (or a part of one) of what the player's skills and power-ups spawn: the game's script for it on a mesh
    // with a trigger box of the tag the enemies look for, on a body without gravity if it flies
    static T SkillPrefab<T>(string tag, Vector3 size, bool body = false, GameObject parent = null) where T : Component
    {
        GameObject go = parent == null ? Engine.Prefab(tag) : Child(parent, tag);
        go.tag = tag;
        go.AddComponent<MeshRenderer>();
        BoxCollider box = go.AddComponent<BoxCollider>();
        (box.size, box.isTrigger) = (size, true);
        if (body) go.AddComponent<Rigidbody>().useGravity = false;
        return go.AddComponent<T>();
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    // Fills every engine-typed inspector reference (art, UI, objects) the builder left empty with a blank of its type
    public static void Blanks(Component script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            if (f.GetValue(script) != null || f.IsDefined(typeof(HideInInspector)) || t.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsAbstract) continue;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var blank = new GameObject(script.name + "." + f.Name);
                f.SetValue(script, t == typeof(GameObject) ? blank : t == typeof(Transform) ? blank.transform : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(blank, null));
            }
            else
            {
                f.SetValue(script, Activator.CreateInstance(t));
            }
        }
    }
}
