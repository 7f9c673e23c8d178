using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests
{
    // A level entered from slot 1, with what `build` adds for the player
    static Player Level(Action<Player> build = null, int index = 1)
    {
        return TestWorld.Level(index, () =>
        {
            build?.Invoke(Object.FindObjectOfType<Player>());
        });
    }

    // A trigger volume: a pick-up, a pad, a skill's hit box
    static GameObject Volume(GameObject go, string tag, Vector3 at, float size = 1f)
    {
        go.tag = tag;
        go.transform.position = at;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = Vector3.one * size;
        return go;
    }

    // A shell node as its prefab holds it: agent, body, model, hit box script, damage number and explosion
    internal static BaseMobScript Enemy(Vector3 at, float health)
    {
        var go = new GameObject("ShellNode") { tag = "Tier1" };
        go.transform.position = at;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<MeshRenderer>();
        GameScenes.Child(go, "Model").tag = "Model";
        var mob = go.AddComponent<BaseMobScript>();
        mob.maxHealth = health;
        mob.DamageTextGO = Engine.Prefab("DamageText");
        mob.DamageTextGO.tag = "DamageText";
        mob.DamageTextGO.AddComponent<TextMeshPro>();
        mob.deathExplosion = Engine.Prefab("DeathExplosion");
        go.AddComponent<BaseMobDeath>();
        return mob;
    }

    // Aims the mouse straight ahead (the camera looks along +z) and holds the fire button
    internal static void Fire(float seconds)
    {
        InputAction.SetValue("FireDirection2", new Vector2(Screen.width / 2f, 0f));
        InputAction.Press("Shoot");
        TestWorld.Seconds(seconds);
        InputAction.Release("Shoot");
        Engine.Run(1);
    }

    // A fire wall at (4, 1, 0) that hurts the player entering it
    static void FireWall(int damage)
    {
        Volume(new GameObject("FireWall"), "FireWall", new Vector3(4, 1, 0)).AddComponent<FireWallDamage>().fireWallDamage = damage;
    }

    static Image PowerupIcon()
    {
        var icon = new GameObject("PowerupIcon").AddComponent<Image>();
        icon.gameObject.AddComponent<PowerupDisplay>();
        return icon;
    }



    // Job 12: the move action pushes the player, the mouse aims it, holding Shoot fires bullets; camera and light follow
    [Fact]
    public void MovesAimsAndShoots()
    {
        LightFollow lamp = null;
        Player player = Level(p =>
        {
            lamp = new GameObject("PlayerLight").AddComponent<LightFollow>();
            lamp.height = 5f;
        });
        player.baseCriticalChance = 0f;
        Transform camera = GameObject.FindGameObjectWithTag("PlayerCamera").transform;
        InputAction.SetValue("Move", new Vector2(1, 0));
        InputAction.SetValue("FireDirection2", new Vector2(Screen.width, 0));
        InputAction.Press("Shoot");
        TestWorld.Seconds(1f);
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("PlayerBullet");
        Assert.InRange(bullets.Length, 2, 3);
        Assert.True(player.transform.position.x > 0.2f);
        Assert.True(player.transform.forward.x > 0.5f && player.transform.forward.z > 0.2f);
        Shoot bullet = bullets[0].GetComponent<Shoot>();
        Assert.Equal(player.damage, bullet.bulletDamage);
        Assert.True(Vector3.Distance(bullet.GetComponent<Rigidbody>().velocity, player.transform.forward * 20f) < 0.5f);

        InputAction.Release("Shoot");
        InputAction.SetValue("Move", new Vector2(0, 0));
        TestWorld.Seconds(3.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("PlayerBullet"));
        Assert.True(Vector3.Distance(camera.position - player.transform.position, new Vector3(0, 19, -10)) < 0.05f);
        Assert.True(Vector3.Distance(lamp.transform.position, player.transform.position + new Vector3(0, 5, 0)) < 0.001f);
    }

    // Job 13: a fire wall hurts the player (bars, flash), falling off the level kills it: "Dead" shown, the level restarts
    [Fact]
    public void DamageShowsOnBarsAndFallingOffKills()
    {
        HealthUpdate bars = null;
        Image flash = null;
        DeathMenu menu = null;
        Player player = Level(p =>
        {
            p.deathExplosionWaitTime = 2f;
            bars = p.gameObject.AddComponent<HealthUpdate>();
            for (int i = 0; i < 7; i++)
            {
                bars.healthBar.Add(new GameObject("HealthSection" + i).AddComponent<Image>());
            }
            flash = p.GetComponentInChildren<TakeDamageVisual>().DamageImage;
            menu = new GameObject("DeathMenu").AddComponent<DeathMenu>();
            menu.deathMenu = GameScenes.Child(menu.gameObject, "DeathPanel");
            GameScenes.Child(menu.deathMenu, "DeathText").AddComponent<Text>();
            FireWall(90);
            Volume(new GameObject("Edge"), "FallOff", new Vector3(-4, 1, 0)).AddComponent<FallOff>().timer = 1f;
        });
        TestWorld.Walk(player, new Vector3(4, 1, 0));
        Assert.Equal(100f, player.currentHealth, 3);
        Assert.Equal("100", player.playerHealth.text);
        Assert.Equal(4, bars.healthBar.Count);
        Assert.True(flash.color.a > 0.3f);
        Assert.False(menu.deathMenu.activeSelf);

        TestWorld.Walk(player, new Vector3(-4, 1, 0));
        Assert.True(player.GetComponent<Rigidbody>().useGravity);
        TestWorld.Seconds(1f);
        Assert.True(player.currentHealth <= 0f);
        Assert.True(menu.deathMenu.activeSelf);
        Assert.Equal("Dead", menu.deathMenu.GetComponentInChildren<Text>().text);
        Assert.False(player.GetComponent<MeshRenderer>().enabled);
        TestWorld.Seconds(2.1f);
        Player respawned = Object.FindObjectOfType<Player>();
        Assert.NotSame(player, respawned);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(respawned.maxHealth, respawned.currentHealth);
    }

    // Job 13 rules: armour lessens damage, a shield takes it first and passes the rest on whole, invincibility takes none
    [Fact]
    public void ArmourShieldAndInvincibilityInApplyDamage()
    {
        Player player = Level();
        player.ApplyDamage(90f);
        Assert.Equal(100f, player.currentHealth, 3);

        player.shield = 30f;
        player.ApplyDamage(50f);
        Assert.Equal(0f, player.shield);
        Assert.Equal(80f, player.currentHealth, 3);

        GameEvents.current.SetPlayerInvincibleEvent(true);
        player.ApplyDamage(50f);
        Assert.Equal(80f, player.currentHealth, 3);
        GameEvents.current.SetPlayerInvincibleEvent(false);
        player.ApplyDamage(9f);
        Assert.Equal(72.5f, player.currentHealth, 3);
    }

    // Job 14: a kill drops a power-up (RandomDrop), picking it up shows the icon, the Powerups action makes the player
    // invincible for 4 s, then the icon goes
    [Fact]
    public void KillDropsPowerupThatIsPickedUpAndUsed()
    {
        Image icon = null;
        Player player = Level(p =>
        {
            GameObject invincibility = Volume(Engine.Prefab("Invincibility"), "Invincibility", Vector3.zero);
            p.GetComponentInChildren<RandomDrop>().drops = new[] { new RandomDrop.DropRates { powerUp = invincibility, dropChance = 100 } };
            icon = PowerupIcon();
            FireWall(90);
        });
        BaseMobScript enemy = Enemy(new Vector3(0, 1, 3), 40f);
        Fire(0.5f);
        Assert.True(enemy == null);
        GameObject drop = GameObject.Find("Invincibility(Clone)");
        Assert.Equal(new Vector3(0, 1, 3), drop.transform.position);
        Assert.False(icon.enabled);

        TestWorld.Walk(player, new Vector3(0, 1, 3));
        Assert.True(drop == null);
        Assert.True(icon.enabled);
        TestWorld.Press("Powerups");
        TestWorld.Walk(player, new Vector3(4, 1, 0));
        Assert.Equal(175f, player.currentHealth);
        TestWorld.Walk(player, new Vector3(0, 1, 0));
        TestWorld.Seconds(4f);
        Assert.False(icon.enabled);
        TestWorld.Walk(player, new Vector3(4, 1, 0));
        Assert.Equal(100f, player.currentHealth, 3);
    }

    // Job 14 rules: Time Spiral slows the game for 6 s; the force shield is fired and used up; Damage Mod, Lightning
    // Speed and Rapid Fire hold over the skills' recompute for their time, then the base stats come back
    [Fact]
    public void PowerupTimersAndUses()
    {
        Player player = Level(p =>
        {
            Volume(new GameObject("TimeSpiral"), "TimeSpiral", new Vector3(3, 1, 0));
            Volume(new GameObject("ForceShield"), "ForceShield", new Vector3(-3, 1, 0));
            foreach (string tag in new[] { "DamageMod", "LightningSpeed", "RapidFire" }) Volume(new GameObject(tag), tag, new Vector3(0, 1, 3));
        });
        TestWorld.Walk(player, new Vector3(0, 1, 3));
        TestWorld.Press("Powerups");
        Assert.Equal((62.5f, 2.5f, 0.15f), (player.damage, player.movementSpeed, player.attackRate));
        TestWorld.Seconds(6f);
        Assert.Equal((50f, 2f, 0.4f), (player.damage, player.movementSpeed, player.attackRate));
        TestWorld.Walk(player, new Vector3(3, 1, 0));
        TestWorld.Press("Powerups");
        Assert.Equal(0.75f, Time.timeScale);
        TestWorld.Seconds(5.5f / 0.75f);
        Assert.Equal(0.75f, Time.timeScale);
        TestWorld.Seconds(1f / 0.75f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(player.hasPowerup);

        TestWorld.Walk(player, new Vector3(-3, 1, 0));
        Assert.True(player.hasPowerup);
        TestWorld.Press("Powerups");
        Assert.NotNull(GameObject.Find("ForceShield(Clone)"));
        Assert.False(player.hasPowerup);
    }

    // Job 14, survival: the nuke is raised to the game's events once and is used up (issue 6, item 2)
    [Fact]
    public void SurvivalNukeIsUsedUp()
    {
        Image icon = null;
        Player player = Level(p =>
        {
            new GameObject("Survival") { tag = "SurvivalMode" };
            icon = PowerupIcon();
            Volume(new GameObject("Nuke"), "Nuke", new Vector3(3, 1, 0));
        }, 10);
        int nukes = 0;
        GameEvents.current.OnNukePickup += () => nukes++;
        TestWorld.Walk(player, new Vector3(3, 1, 0));
        Assert.True(icon.enabled);
        TestWorld.Press("Powerups");
        Assert.Equal(1, nukes);
        Assert.False(icon.enabled);
        TestWorld.Press("Powerups");
        Assert.Equal(1, nukes);
    }

    // Job 15: a health pack heals by its kind (5, 10 or 25, drawn at its Start) up to the maximum and is used up
    [Fact]
    public void HealthPackHealsUpToMax()
    {
        UnityEngine.Random.InitState(3);
        Player player = Level(p =>
        {
            FireWall(30);
            Volume(new GameObject("HealthPack"), "Untagged", new Vector3(-3, 1, 0)).AddComponent<HealthPickup>();
            Volume(new GameObject("UltraHealthPack"), "Untagged", new Vector3(-6, 1, 0)).AddComponent<HealthPickup>();
        });
        TestWorld.Walk(player, new Vector3(4, 1, 0));
        Assert.Equal(150f, player.currentHealth, 3);
        TestWorld.Walk(player, new Vector3(-3, 1, 0));
        Assert.Null(GameObject.Find("HealthPack"));
        Assert.Equal(155f, player.currentHealth, 3);
        TestWorld.Walk(player, new Vector3(-6, 1, 0));
        Assert.Null(GameObject.Find("UltraHealthPack"));
        Assert.Equal(175f, player.currentHealth);
    }

    // Job 16: a killed key carrier drops its key, the player picks it up and the key gate lets the player through
    [Fact]
    public void DroppedKeyOpensKeyGate()
    {
        KeyGate gate = null;
        Player player = Level(p =>
        {
            gate = new GameObject("KeyGate").AddComponent<KeyGate>();
            gate.transform.position = new Vector3(0, 1, -4);
            gate.gameObject.AddComponent<BoxCollider>();
        });
        BaseMobScript carrier = Enemy(new Vector3(0, 1, 3), 40f);
        carrier.gameObject.AddComponent<DropKey>().Key = Volume(Engine.Prefab("Key"), "Key", Vector3.zero);
        TestWorld.Walk(player, gate.transform.position);
        Assert.NotNull(GameObject.Find("KeyGate"));
        TestWorld.Walk(player, new Vector3(0, 1, 0));

        Fire(0.5f);
        GameObject key = GameObject.FindGameObjectWithTag("Key");
        Assert.Equal(new Vector3(0, 1, 3), key.transform.position);
        TestWorld.Walk(player, key.transform.position);
        Assert.True(key == null);
        Assert.Single(player.keys);
        Assert.True(gate.canOpen);
        TestWorld.Walk(player, gate.transform.position);
        Assert.True(gate == null);
        Assert.Empty(player.keys);
    }

    // Job 16 rules: the variant gate needs three keys and takes them all; the enemy gate opens when its enemies are dead
    [Fact]
    public void VariantGateNeedsThreeKeysAndEnemyGateWaitsForItsEnemies()
    {
        BaseMobScript guard = null;
        Player player = Level(p =>
        {
            var variant = new GameObject("VariantGate").AddComponent<KeyGateVariant>();
            variant.transform.position = new Vector3(0, 1, -4);
            variant.gameObject.AddComponent<BoxCollider>();
            for (int i = 0; i < 3; i++)
            {
                Volume(new GameObject("Key" + i), "Key", new Vector3(3 * (i + 1), 1, 0));
            }
        });
        guard = Enemy(new Vector3(0, 1, 3), 40f);
        var enemyGate = new GameObject("EnemyGate").AddComponent<EnemyGate>();
        enemyGate.enemies.Add(guard.gameObject);
        TestWorld.Walk(player, new Vector3(3, 1, 0));
        TestWorld.Walk(player, new Vector3(6, 1, 0));
        TestWorld.Walk(player, new Vector3(0, 1, -4));
        Assert.NotNull(GameObject.Find("VariantGate"));
        Assert.Equal(2, player.keys.Count);
        TestWorld.Walk(player, new Vector3(9, 1, 0));
        TestWorld.Walk(player, new Vector3(0, 1, -4));
        Assert.Null(GameObject.Find("VariantGate"));
        Assert.Empty(player.keys);

        TestWorld.Walk(player, new Vector3(0, 1, 0));
        TestWorld.Seconds(1.5f);
        Assert.NotNull(GameObject.Find("EnemyGate"));
        Fire(0.5f);
        TestWorld.Seconds(1.1f);
        Assert.Null(GameObject.Find("EnemyGate"));
    }

    // Job 17, as a player would: holding every skill of the Power, Utility and Vitality demos, Doom Blades and Armada, in
    // the hub with two nodes, the player uses each; the Phaser Laser hits the node ahead for 50 and goes, Doom Blades orbit
    // the player and cut the node they pass, Triple Barrage fires three bullets a shot, Wave Dash throws the player into a
    // fire wall 4 away whose hit is taken with the Armada out; no script throws
    [Fact]
    public void SkillsOfTheDemosHitEnemies()
    {
        Player player = Level(p => FireWall(30));
        player.baseCriticalChance = 0f;
        Skills skills = player.GetComponent<Skills>();
        skills.PL = skills.TB = skills.PUtV = skills.O = skills.WD = skills.HM = skills.TF = skills.AU = skills.GR = skills.DB = skills.A = true;
        BaseMobScript ahead = Enemy(new Vector3(0, 1, 5), 500f);
        BaseMobScript behind = Enemy(new Vector3(0, 1, -1.05f), 500f);
        InputAction.SetValue("FireDirection2", new Vector2(Screen.width / 2f, 0f));
        TestWorld.Press("PowerActive");
        TestWorld.Press("VitalityActive");
        Assert.Equal(500f, ahead.currentHealth);
        TestWorld.Seconds(0.6f);
        Assert.Equal(450f, ahead.currentHealth);
        Assert.NotNull(GameObject.Find("PhaserLaser(Clone)"));
        TestWorld.Seconds(0.5f);
        Assert.Null(GameObject.Find("PhaserLaser(Clone)"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("DoomBlade").Length);
        Assert.Equal(45.5f, GameObject.FindGameObjectWithTag("DoomBlade").GetComponent<DoomBlades>().damage);
        TestWorld.Seconds(1f);
        Assert.Equal(454.5f, behind.currentHealth);
        Assert.Equal(450f, ahead.currentHealth);
        Fire(0.1f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("PlayerBullet").Length);
        TestWorld.Seconds(0.5f);
        Assert.Equal(300f, ahead.currentHealth);
        InputAction.SetValue("Move", new Vector2(1, 0));
        TestWorld.Press("UtilityActive");
        TestWorld.Seconds(0.5f);
        Assert.True(player.currentHealth < 175f);
        Assert.Empty(Engine.exceptions);
    }

    // Job 17, issue 17: the Armada ships of the player's prefab orbit outside his body and take a speed node's shots for
    // him; a ship that loses its health goes, and the player loses none while the ships stand
    [Fact]
    public void ArmadaShipsTakeTheEnemysShots()
    {
        Player player = Level(p =>
        {
            BaseMobScript mob = EnemyTests.Node(BaseMobScript.EnemyEnum.SpeedNode, 0, 6, 100f);
            EnemyTests.Aggro(mob, 8f);
            (mob.immobile, mob.attackRange, mob.attackSpeed) = (true, 10f, 1f);
            EnemyTests.Shot(mob, "EnemyBullet", 10f, 30f).AddComponent<SpeedNodeShoot>().sparks = Engine.Prefab("Sparks");
        });
        player.GetComponent<Skills>().A = true;
        TestWorld.Seconds(4.5f);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Armada"), s => !s.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(175f, player.currentHealth);
    }

    // Job 17: a trip mine set off by an enemy explodes and hurts the player standing in it, 4 ticks (issue 6, item 1)
    [Fact]
    public void TripMineExplosionHurtsPlayer()
    {
        Player player = Level();
        player.GetComponent<Skills>().TM = true;
        TestWorld.Press("PowerActive");
        Assert.NotNull(GameObject.FindGameObjectWithTag("TripMine"));
        Assert.Equal(175f, player.currentHealth);
        BaseMobScript enemy = Enemy(new Vector3(-1.1f, 1, 0), 500f);
        TestWorld.Seconds(3.2f);
        Assert.Null(GameObject.FindGameObjectWithTag("TripMine"));
        Assert.Equal(175f - 4 * 17.5f * 75f / 90f, player.currentHealth, 3);
        Assert.Equal(500f - 4 * 35f, enemy.currentHealth, 3);
    }

    // Job 17 rules: trip mines that went off make room again: after five have gone off, the next press places one
    // (issue 23, item 10)
    [Fact]
    public void TripMinesThatWentOffMakeRoomForNewOnes()
    {
        Player player = Level();
        player.GetComponent<Skills>().TM = true;
        for (int i = 0; i < 5; i++)
        {
            TestWorld.Press("PowerActive");
            TestWorld.Seconds(25f);
        }
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("TripMine").Length);
        TestWorld.Walk(player, new Vector3(10, 1, 0));
        Enemy(new Vector3(-1.1f, 1, 0), 500f);
        TestWorld.Seconds(1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("TripMine"));
        TestWorld.Press("PowerActive");
        Assert.Single(GameObject.FindGameObjectsWithTag("TripMine"));
    }

    // Job 17 rules: Defense Mechanism adds a quarter of the player's health to his damage for as long as an enemy is
    // aggroed, not on the first frame only (issue 23, item 15)
    [Fact]
    public void DefenseMechanismDamageLastsWhileAggroed()
    {
        Player player = Level();
        player.GetComponent<Skills>().DM = true;
        EnemyTests.Aggro(Enemy(new Vector3(0, 1, 1.5f), 100f), 0f);
        Engine.Run(5);
        Assert.Equal(1f, player.GetComponent<Skills>().aggroedNum);
        Assert.Equal(50f + 175f * 0.25f, player.damage);
    }

    // Job 17 rules: Chain Reaction adds 15% a stack on the same enemy, up to 4 stacks (issue 6, item 14)
    [Fact]
    public void ChainReactionStacksGrowUpToFour()
    {
        Player player = Level();
        player.baseCriticalChance = 0f;
        player.GetComponent<Skills>().CR = true;
        BaseMobScript enemy = Enemy(new Vector3(0, 1, 3), 2000f);
        Fire(3f);
        string[] hits = GameObject.FindGameObjectsWithTag("DamageText").Select(t => t.GetComponent<TextMeshPro>().text).ToArray();
        Assert.Equal(new[] { "50", "50", "58", "65", "72", "80", "80" }, hits.Take(7));
        Assert.Equal(4, player.GetComponent<Skills>().chainStacks);
    }

    // Job 17 rules: Fervor of Battle gives 1.5 armour an aggroed enemy up to 22.5 (issue 6, item 15); the HUD shows the
    // Overclock icon even when it has no Rapid Fury icon (issue 6, item 10)
    [Fact]
    public void FervorOfBattleArmourIsCappedAndSkillIconsShow()
    {
        Player player = Level(p =>
        {
            p.goRF = null;
            p.goO.SetActive(false);
        });
        Skills skills = player.GetComponent<Skills>();
        skills.FoB = true;
        skills.O = true;
        for (int i = 0; i < 16; i++)
        {
            double angle = i * Math.PI / 8;
            BaseMobScript enemy = Enemy(new Vector3((float)(3 * Math.Cos(angle)), 1, (float)(3 * Math.Sin(angle))), 100f);
            SphereCollider aggro = GameScenes.Child(enemy.gameObject, "Aggro").AddComponent<SphereCollider>();
            aggro.radius = 4f;
            aggro.isTrigger = true;
            aggro.gameObject.AddComponent<BaseMobAggro>();
        }
        Engine.Run(3);
        Assert.Equal(16f, skills.aggroedNum);
        Assert.Equal(37.5f, player.armour);
        Assert.Equal("+" + 22.5f.ToString("f0") + "\nARMOR", player.FoBText.text);
        Assert.True(player.goO.activeSelf);
    }
}
