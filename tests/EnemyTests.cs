using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using Xunit;

public class EnemyTests
{
    // A level entered from slot 1 with its objects
    static Player Hub(Action build, int scene = 1)
    {
        Player player = TestWorld.Level(scene, build);
        AkSoundEngine.postedEvents.Clear();
        UnityEngine.Random.InitState(7);
        return player;
    }

    static GameObject At(string name, float x, float z)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 1, z);
        return go;
    }

    static T Trigger<T>(GameObject go, Vector3 size) where T : Component
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
        return go.AddComponent<T>();
    }

    static GameObject DamageText()
    {
        GameObject text = Engine.Prefab("DamageText");
        text.AddComponent<TextMeshPro>();
        text.AddComponent<TextTimer>();
        return text;
    }

    // A node as its prefab holds it, facing the player: agent, trigger body with hit script, model, muzzle
    internal static BaseMobScript Node(BaseMobScript.EnemyEnum type, float x, float z, float health, bool prefab = false)
    {
        GameObject go = prefab ? Engine.Prefab(type.ToString()) : At(type.ToString(), x, z);
        go.transform.LookAt(new Vector3(0, 1, 0));
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<SphereCollider>().isTrigger = true;
        BaseMobScript mob = go.AddComponent<BaseMobScript>();
        go.AddComponent<BaseMobDeath>();
        mob.enemyType = type;
        mob.maxHealth = health;
        mob.turningSpeed = 60f;
        mob.DamageTextGO = DamageText();
        mob.deathExplosion = Engine.Prefab("Explosion");
        GameScenes.Child(go, "Model").tag = "Model";
        mob.bulletSpawnPointOne = GameScenes.Child(go, "Muzzle");
        mob.bulletSpawnPointOne.transform.localPosition = new Vector3(0, 0, 1f);
        return mob;
    }

    // Its aggro zone, a trigger child `ahead` of it, which its own shots never cross (as the project's layers keep)
    internal static void Aggro(BaseMobScript mob, float ahead)
    {
        GameObject zone = GameScenes.Child(mob.gameObject, "Aggro");
        zone.transform.localPosition = new Vector3(0, 0, ahead);
        Trigger<BaseMobAggro>(zone, new Vector3(4, 4, 4));
    }

    internal static GameObject Shot(BaseMobScript mob, string name, float speed, float damage)
    {
        mob.bulletSpeed = speed;
        mob.bulletDamage = damage;
        mob.bullet = Engine.Prefab(name);
        mob.bullet.AddComponent<SphereCollider>().radius = 0.2f;
        mob.bullet.GetComponent<SphereCollider>().isTrigger = true;
        mob.bullet.AddComponent<Rigidbody>().useGravity = false;
        return mob.bullet;
    }

    // Aims the mouse at a floor point, as the camera over the player at (0, 1, 0) sees it, and holds fire
    static void FireAt(float x, float z)
    {
        Vector3 d = new Vector3(x, 0, z) - new Vector3(0, 20, -10);
        float tan = (float)Math.Tan(Math.PI / 6), w = Screen.width, h = Screen.height;
        InputAction.SetValue("FireDirection2", new Vector2((d.x / d.z / (tan * w / h) + 1) * w / 2, (d.y / d.z / tan + 1) * h / 2));
        InputAction.Press("Shoot");
    }

    static int Count(string name) => GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name);

    // Job 18: a speed node sees the player enter its aggro zone, closes in to its attack range and shoots him
    [Fact]
    public void SpeedNodeChasesAndShootsThePlayer()
    {
        BaseMobScript mob = null;
        Player player = Hub(() =>
        {
            mob = Node(BaseMobScript.EnemyEnum.SpeedNode, 0, 12, 100f);
            Aggro(mob, 11f);
            mob.moveSpeed = 4f;
            mob.attackRange = 5f;
            mob.attackSpeed = 1f;
            Shot(mob, "EnemyBullet", 10f, 20f).AddComponent<SpeedNodeShoot>().sparks = Engine.Prefab("Sparks");
        });
        TestWorld.Seconds(0.5f);
        Assert.Equal(1f, player.GetComponent<Skills>().aggroedNum);
        TestWorld.Seconds(2.5f);
        Assert.InRange(mob.transform.position.z, 4.5f, 5.5f);
        Assert.Contains("Play_EnemyBullet", AkSoundEngine.postedEvents);
        Assert.True(player.currentHealth < player.maxHealth);
    }

    // Job 18: a leech beside the player fires its leech bullet at its attack speed; a tier-three pulsating node's pulse
    // slows the player for its time, then his speed comes back (issue 11, items 6 and 1)
    [Fact]
    public void LeechShootsAndPulseSlowsThePlayer()
    {
        Player player = Hub(() =>
        {
            BaseMobScript leech = Node(BaseMobScript.EnemyEnum.Leech, 0, 3, 100f);
            (leech.attackRange, leech.attackSpeed) = (5f, 0.5f);
            Shot(leech, "LeechBullet", 10f, 10f).AddComponent<LeechBullet>();
            BaseMobScript node = Node(BaseMobScript.EnemyEnum.PulsatingNode, 0, -3, 100f);
            Aggro(node, 3f);
            (node.immobile, node.attackRange, node.attackSpeed) = (true, 5f, 3f);
            PulsatingNodeShoot pulse = Shot(node, "Pulse", 4f, 10f).AddComponent<PulsatingNodeShoot>();
            (pulse.tierThree, pulse.slowTime, pulse.slowAmount) = (true, 1f, 0.5f);
        });
        TestWorld.Seconds(1f);
        Assert.Equal(1f, player.movementSpeed);
        TestWorld.Seconds(1.5f);
        Assert.Equal(2f, player.movementSpeed);
        // the leech's shots every half second after the level's first frames (the pulse was fired in them)
        Assert.Equal(5, AkSoundEngine.postedEvents.Count(e => e == "Play_EnemyBullet"));
    }

    // Issue 25, find 8: the player steps on a dropped mine beside a node; its blast hurts him once, whatever else it
    // reaches
    [Fact]
    public void MineBlastHurtsThePlayerOnce()
    {
        Player player = Hub(() =>
        {
            GameObject mine = At("Mine", 0, 3);
            mine.AddComponent<Rigidbody>().useGravity = false;
            mine.AddComponent<SphereCollider>().isTrigger = true;
            GameObject blast = GameScenes.Child(mine, "Blast");
            blast.AddComponent<SphereCollider>().radius = 3f;
            blast.GetComponent<SphereCollider>().isTrigger = true;
            blast.AddComponent<MineDropperBoom>().damage = 20f;
            blast.SetActive(false);
            mine.AddComponent<MineDropperShoot>().ExplosionCollider = blast;
            Node(BaseMobScript.EnemyEnum.ShellNode, 2, 4, 100f);
        });
        TestWorld.Walk(player, new Vector3(0, 1, 3));
        TestWorld.Seconds(0.5f);
        Assert.Null(GameObject.Find("Mine"));
        Assert.Equal(player.maxHealth - player.ArmourReduction(20f), player.currentHealth, 3);
    }

    // Job 19: the player shoots a splitting node (tier two) down: damage number, kill counters in slot 1's file, a
    // drop, four split nodes after him; the aggro it held on the player goes (issue 6, item 16: exactly once)
    [Fact]
    public void ShotSplittingNodeDiesCountsDropsAndSplits()
    {
        BaseMobScript mob = null;
        Player player = Hub(() =>
        {
            UnityEngine.Object.FindObjectOfType<RandomDrop>().drops = new[] { new RandomDrop.DropRates { powerUp = Engine.Prefab("Nuke"), dropChance = 100 } };
            mob = Node(BaseMobScript.EnemyEnum.SplittingNode, 0, 6, 80f);
            Aggro(mob, 5f);
            mob.immobile = true;
            mob.splittingTierTwo = true;
            mob.spawnedObject = Node(BaseMobScript.EnemyEnum.ShellNode, 0, 0, 10f, true).gameObject;
            GameObject[] points = Enumerable.Range(0, 4).Select(i => GameScenes.Child(mob.gameObject, "Split" + i)).ToArray();
            for (int i = 0; i < 4; i++)
            {
                points[i].transform.localPosition = new Vector3(4 * i - 6, 0, 0);
            }
            (mob.splitSpawnOne, mob.splitSpawnTwo, mob.splitSpawnThree, mob.splitSpawnFour) = (points[0], points[1], points[2], points[3]);
        });
        Skills skills = player.GetComponent<Skills>();
        Assert.Equal(1f, skills.aggroedNum);
        FireAt(0, 6);
        TestWorld.Seconds(0.6f);
        Assert.Equal(Mathf.RoundToInt(player.damage).ToString(), GameObject.Find("DamageText(Clone)").GetComponent<TextMeshPro>().text);
        TestWorld.Seconds(1.5f);
        Assert.True(mob == null);
        Assert.Equal(0f, skills.aggroedNum);
        string save = File.ReadAllText(Application.persistentDataPath + "/StatsTracker.json");
        Assert.Contains("\"enemiesKilledCounter\":1,", save);
        Assert.Contains("\"splitNodeCounter\":1,", save);
        Assert.NotNull(GameObject.Find("Nuke(Clone)"));
        Assert.Contains("Play_DeathSound", AkSoundEngine.postedEvents);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "ShellNode(Clone)" && g.GetComponent<BaseMobScript>().GetIsMoving()));
    }

    // Rule: a pathing node patrols its points, and its armour cuts each hit (75 armour: half), as its number shows
    [Fact]
    public void PathingNodePatrolsAndArmourHalvesTheHit()
    {
        PathingMobScript mob = null;
        Player player = Hub(() =>
        {
            GameObject go = At("PathingNode", 0, 6);
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<SphereCollider>().isTrigger = true;
            mob = go.AddComponent<PathingMobScript>();
            go.AddComponent<PathingMobDeath>();
            mob.maxHealth = 1000f;
            mob.armour = 75f;
            mob.moveSpeed = 2f;
            mob.movePoints = new[] { At("A", 0, 6), At("B", 0, 9) };
            mob.DamageTextNum = DamageText().transform;
            mob.textmesh = mob.DamageTextNum.GetComponent<TextMeshPro>();
            GameScenes.Blanks(mob);
        });
        TestWorld.Seconds(1f);
        Assert.True(mob.transform.position.z > 7f);
        float damage = player.damage;
        FireAt(0, 7);
        Engine.Run(2);
        InputAction.Release("Shoot");
        TestWorld.Seconds(1f);
        Assert.Equal(1000f - damage / 2f, mob.currentHealth, 3);
        Assert.Equal((damage / 2f).ToString("f0"), mob.textmesh.text);
    }

    // Issue 25, find 3: a tier-three pathing leech (and a node leech behind it) shot down leave their death bullets,
    // which outlive them
    [Fact]
    public void ShotTierThreeLeechesLeaveTheirDeathBullets()
    {
        Hub(() =>
        {
            GameObject bullet = Engine.Prefab("DeathBullet");
            bullet.AddComponent<SphereCollider>().isTrigger = true;
            bullet.AddComponent<LeechShoot>();
            GameObject go = At("PathingLeech", 0, 5);
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<SphereCollider>().isTrigger = true;
            PathingMobScript mob = go.AddComponent<PathingMobScript>();
            go.AddComponent<PathingMobDeath>();
            (mob.enemyType, mob.leechTierThree, mob.immobile, mob.maxHealth) = (PathingMobScript.EnemyEnum.Leech, true, true, 10f);
            (mob.deathBullet, mob.numberOfDeathBullets, mob.coneOffset) = (bullet, 3, 30f);
            mob.movePoints = new[] { At("A", 0, 9) };
            mob.bulletSpawnPointOne = GameScenes.Child(go, "Muzzle");
            GameScenes.Blanks(mob);
            BaseMobScript leech = Node(BaseMobScript.EnemyEnum.Leech, 0, 8, 10f);
            (leech.leechTierThree, leech.deathBullet, leech.numberOfDeathBullets, leech.coneOffset) = (true, bullet, 3, 30f);
        });
        FireAt(0, 8);
        TestWorld.Seconds(2f);
        InputAction.Release("Shoot");
        Assert.Null(GameObject.Find("PathingLeech"));
        Assert.Null(GameObject.Find("Leech"));
        Assert.Equal(6, Count("DeathBullet(Clone)"));
    }

    // Issue 6, item 2: in survival, the nuke the player picks up and fires reaches the nodes (NukePickup), which go
    [Fact]
    public void NukeInSurvivalDestroysTheNodes()
    {
        BaseMobScript[] mobs = null;
        Hub(() =>
        {
            new GameObject("Survival") { tag = "SurvivalMode" };
            mobs = new[] { Node(BaseMobScript.EnemyEnum.ShellNode, 5, 5, 50f), Node(BaseMobScript.EnemyEnum.TankNode, -5, 5, 50f) };
            new GameObject("Nuke") { tag = "Nuke" }.AddComponent<SphereCollider>().isTrigger = true;
        }, 10);
        TestWorld.Seconds(0.5f);
        Assert.True(mobs[0] != null && mobs[1] != null);
        InputAction.Press("Powerups");
        Engine.Run(2);
        InputAction.Release("Powerups");
        Assert.True(mobs[0] == null && mobs[1] == null);
    }

    // A spawner as a level holds it: its 14 node prefabs (E0..E13), spawn point, particles and hitbox
    static EnemySpawner Spawner(EnemySpawner.EnemyEnum type, EnemySpawner.EnemyTier tier, float x)
    {
        GameObject go = At("Spawner", x, 10);
        EnemySpawner spawner = go.AddComponent<EnemySpawner>();
        (spawner.enemyType, spawner.enemyTier, spawner.maxHealth, spawner.timeBetweenSpawns) = (type, tier, 60f, 1f);
        spawner.spawnPos = GameScenes.Child(go, "SpawnPos");
        spawner.spawnPos.transform.localPosition = new Vector3(0, 0, -2);
        spawner.spawnParticleEffect = Engine.Prefab("SpawnParticles");
        spawner.enemies = Enumerable.Range(0, 14).Select(i => Engine.Prefab("E" + i)).ToArray();
        foreach (GameObject e in spawner.enemies)
        {
            e.AddComponent<NavMeshAgent>();
            e.AddComponent<BaseMobScript>().maxHealth = 10f;
            e.GetComponent<BaseMobScript>().moveSpeed = 3f;
        }
        go.AddComponent<BoxCollider>();
        go.AddComponent<EnemySpawnerDeath>().DamageTextGO = DamageText();
        return spawner;
    }

    // Job 20: a tank spawner (tier two) sends its nodes after the player until he shoots it down
    [Fact]
    public void SpawnerSendsNodesUntilShotDown()
    {
        EnemySpawner spawner = null;
        Player player = Hub(() => spawner = Spawner(EnemySpawner.EnemyEnum.TankNode, EnemySpawner.EnemyTier.TierTwo, 0));
        TestWorld.Seconds(1.5f);
        GameObject node = GameObject.Find("E7(Clone)");
        Assert.True(node.GetComponent<BaseMobScript>().GetIsMoving() && node.transform.position.z < 8f);
        FireAt(0, 10);
        TestWorld.Seconds(2f);
        Assert.True(spawner == null);
        Assert.Equal(Mathf.RoundToInt(player.damage).ToString(), GameObject.Find("DamageText(Clone)").GetComponent<TextMeshPro>().text);
        TestWorld.Seconds(3f);
        Assert.Equal(1, Count("E7(Clone)"));
    }

    // Rule: each type and tier picks its prefab, and a finite spawner is gone after its last node
    [Fact]
    public void SpawnerPicksPrefabByTypeAndTierAndEndsWhenFinite()
    {
        EnemySpawner[] spawners = null;
        Hub(() =>
        {
            spawners = new[]
            {
                Spawner(EnemySpawner.EnemyEnum.ShellNode, EnemySpawner.EnemyTier.TierThree, -20),
                Spawner(EnemySpawner.EnemyEnum.SpeedNode, EnemySpawner.EnemyTier.TierOne, -10),
                Spawner(EnemySpawner.EnemyEnum.SplittingNode, EnemySpawner.EnemyTier.TierTwo, 10),
                Spawner(EnemySpawner.EnemyEnum.PulsatingNode, EnemySpawner.EnemyTier.TierThree, 20),
            };
            foreach (EnemySpawner s in spawners)
            {
                (s.finiteEnemies, s.numberOfSpawns) = (true, 2);
            }
        });
        TestWorld.Seconds(4f);
        Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { "E2", "E3", "E10", "E13" }.Select(n => Count(n + "(Clone)")));
        Assert.All(spawners, s => Assert.True(s == null));
    }

    // Issue 25, find 6: a spawner with an aggro range stops while the player is out of it and spawns again when he
    // comes back
    [Fact]
    public void SpawnerAggroRangeStopsAndRestartsTheSpawner()
    {
        Player player = Hub(() => Trigger<SpawnerAggroRange>(GameScenes.Child(Spawner(EnemySpawner.EnemyEnum.ShellNode, EnemySpawner.EnemyTier.TierOne, 0).gameObject, "AggroRange"), new Vector3(20, 4, 20)));
        TestWorld.Walk(player, new Vector3(0, 1, -10));
        int spawned = Count("E0(Clone)");
        TestWorld.Seconds(3f);
        Assert.Equal(spawned, Count("E0(Clone)"));
        TestWorld.Walk(player, new Vector3(0, 1, 5));
        TestWorld.Seconds(3f);
        Assert.True(Count("E0(Clone)") > spawned);
    }

    // Rule (issue 6, item 5): a delay-only trigger starts its spawners, shows its hidden nodes and plays its animation
    // once its delay is over; a stop trigger the player walks into then stops the spawner
    [Fact]
    public void DelayTriggerStartsSpawnersAfterItsDelayAndStopTriggerStopsThem()
    {
        EnemySpawner spawner = null;
        GameObject hidden = null, anim = null;
        Hub(() =>
        {
            spawner = Spawner(EnemySpawner.EnemyEnum.ShellNode, EnemySpawner.EnemyTier.TierOne, 0);
            spawner.isSpawning = false;
            hidden = Node(BaseMobScript.EnemyEnum.ShellNode, 8, 8, 10f).gameObject;
            var trigger = Trigger<SpawnEnemiesTrigger>(new GameObject("DelayTrigger"), Vector3.one);
            (trigger.isDelay, trigger.delay) = (true, 2f);
            trigger.enemySpawner.Add(spawner.gameObject);
            trigger.enemies.Add(hidden);
            anim = GameScenes.Child(new GameObject("Door").AddComponent<TriggerAnim>().gameObject, "Opening");
            anim.SetActive(false);
            Trigger<StopSpawnTrigger>(At("StopTrigger", 1.3f, 0), Vector3.one).enemySpawner.Add(spawner.gameObject);
        });
        TestWorld.Seconds(1.5f);
        Assert.False(spawner.isSpawning || hidden.activeSelf || anim.activeSelf);
        TestWorld.Seconds(1f);
        Assert.True(spawner.isSpawning && hidden.activeSelf && anim.activeSelf);
        InputAction.SetValue("Move", new Vector2(1, 0));
        TestWorld.Seconds(2f);
        Assert.True(GameObject.Find("StopTrigger") == null && !spawner.isSpawning);
    }

    // Rule (issue 24, items 2 and 11): the player's shots through a cinematic trigger play nothing; the player walking
    // in plays it: the camera goes to its shot and comes back to the player, then the spawners start
    [Fact]
    public void CinematicTriggerPlaysForThePlayerAndBringsTheCameraBack()
    {
        EnemySpawner spawner = null;
        Player player = Hub(() =>
        {
            spawner = Spawner(EnemySpawner.EnemyEnum.ShellNode, EnemySpawner.EnemyTier.TierOne, -20);
            spawner.isSpawning = false;
            var trigger = Trigger<SpawnEnemiesTrigger>(At("CinematicTrigger", 0, 5), new Vector3(2, 2, 2));
            (trigger.isCinematic, trigger.cinematicLength) = (true, 2f);
            (trigger.targetCameraLoc, trigger.rotTarget) = (At("CameraShot", 30, 0).transform, spawner.transform);
            trigger.enemySpawner.Add(spawner.gameObject);
        });
        Transform camera = GameObject.FindWithTag("PlayerCamera").transform;
        FireAt(0, 5);
        TestWorld.Seconds(0.5f);
        InputAction.Release("Shoot");
        TestWorld.Seconds(0.5f);
        Assert.Equal(0f, camera.position.x, 2);
        Assert.False(spawner.isSpawning);
        TestWorld.Walk(player, new Vector3(0, 1, 5));
        TestWorld.Seconds(2f);
        Assert.True(camera.position.x > 15f);
        TestWorld.Seconds(1.4f);
        Assert.InRange(camera.position.x, 0f, 12f);
        TestWorld.Seconds(0.5f);
        Assert.True(spawner.isSpawning);
    }

    // Issue 6, item 13: a tank's grenade that meets an Armada ship pushes the player away from the grenade
    [Fact]
    public void TankGrenadeOnArmadaShipPushesThePlayerAway()
    {
        Player player = Hub(() =>
        {
            BaseMobScript tank = Node(BaseMobScript.EnemyEnum.TankNode, 0, 14, 100f);
            Aggro(tank, 13f);
            (tank.moveSpeed, tank.attackRange, tank.attackSpeed, tank.grenadeForce) = (6f, 8f, 10f, 500f);
            Shot(tank, "Grenade", 10f, 10f).AddComponent<TankNodeShoot>().bulletHitVFX = Engine.Prefab("HitVFX");
        });
        player.GetComponent<Skills>().A = true;
        TestWorld.Seconds(2f);
        Assert.Contains("Play_TankBullet", AkSoundEngine.postedEvents);
        Assert.True(player.transform.position.z < -0.5f);
        Assert.Equal(player.maxHealth, player.currentHealth);
    }

    // Job 21: a fan hurts the player each time its rate comes round while a wind tunnel pushes him along
    [Fact]
    public void FanHurtsAndWindTunnelPushesThePlayer()
    {
        Player player = Hub(() =>
        {
            var fan = Trigger<DamagingFan>(new GameObject("Fan"), new Vector3(20, 2, 20));
            (fan.rateOfDamage, fan.damage) = (0.5f, 10);
            Trigger<WindTunnel>(new GameObject("Wind"), new Vector3(20, 2, 20)).zForce = 50f;
        });
        float health = player.currentHealth;
        TestWorld.Seconds(1.1f);
        Assert.Equal(health - 2 * player.ArmourReduction(10), player.currentHealth, 3);
        Assert.InRange(player.transform.position.z, 2f, 9f);
    }

    // Rule: hazard timers. A fire wall is off after its timer and back after twice it, burning the player again on its
    // return; a gas leech's cloud goes and comes back the same way
    [Fact]
    public void FireWallAndGasLeechFollowTheirTimers()
    {
        GameObject flames = null;
        BoxCollider gas = null;
        Player player = Hub(() =>
        {
            var wall = new GameObject("FireWall").AddComponent<FireWall>();
            (wall.wallTimer, wall.fireWall) = (1f, flames = GameScenes.Child(wall.gameObject, "Flames"));
            Trigger<FireWallDamage>(flames, Vector3.one).fireWallDamage = 20;
            var leech = At("GasLeech", 10, 10).AddComponent<GasLeech>();
            leech.gasTimer = 1f;
            GameObject cloud = GameScenes.Child(leech.gameObject, "Gas");
            cloud.AddComponent<MeshRenderer>();
            gas = Trigger<GasLeechDamage>(cloud, Vector3.one).GetComponent<BoxCollider>();
        });
        float hit = player.ArmourReduction(20);
        TestWorld.Seconds(0.5f);
        Assert.Equal(player.maxHealth - hit, player.currentHealth, 3);
        TestWorld.Seconds(1f);
        Assert.False(flames.activeSelf || gas.enabled || gas.GetComponent<MeshRenderer>().enabled);
        TestWorld.Seconds(1f);
        Assert.True(flames.activeSelf && gas.enabled && gas.GetComponent<MeshRenderer>().enabled);
        Assert.Contains("Play_FireWallSound", AkSoundEngine.postedEvents);
        Assert.Equal(player.maxHealth - 2 * hit, player.currentHealth, 3);
    }

    // Issue 25, find 9: a gas leech's cloud hurts the player who walks in once, then by the second while he stays
    [Fact]
    public void GasLeechCloudHurtsBySeconds()
    {
        Player player = Hub(() =>
        {
            var leech = At("GasLeech", 0, 5).AddComponent<GasLeech>();
            leech.gasTimer = 10f;
            GameObject cloud = GameScenes.Child(leech.gameObject, "Gas");
            cloud.AddComponent<MeshRenderer>();
            Trigger<GasLeechDamage>(cloud, new Vector3(2, 2, 2)).leechDamage = 10f;
        });
        TestWorld.Walk(player, new Vector3(0, 1, 5));
        TestWorld.Seconds(1f);
        Assert.InRange(player.maxHealth - player.currentHealth, player.ArmourReduction(20f), player.ArmourReduction(21f));
    }

    // Job 22: the player shoots a breakable wall down (its tiles appear) and blows up a generator
    [Fact]
    public void ShotWallBreaksAndGeneratorBlowsUp()
    {
        WallDestroyScript wall = null;
        GameObject tile = null, mesh = null;
        Hub(() =>
        {
            wall = At("Wall", 0, 6).AddComponent<WallDestroyScript>();
            wall.gameObject.AddComponent<BoxCollider>();
            wall.maxHealth = 100f;
            wall.tiles.Add(tile = new GameObject("Rubble"));
            wall.DamageTextGO = DamageText();
            var generator = At("Generator", -4, 4).AddComponent<GeneratorScript>();
            (generator.maxHealth, generator.Explosion) = (100f, Engine.Prefab("Explosion"));
            generator.GeneratorMesh = mesh = GameScenes.Child(generator.gameObject, "Mesh");
            GameObject hitbox = GameScenes.Child(generator.gameObject, "Hitbox");
            hitbox.AddComponent<BoxCollider>();
            hitbox.AddComponent<GeneratorDeath>().DamageTextGO = wall.DamageTextGO;
        });
        Assert.False(tile.activeSelf);
        FireAt(0, 6);
        TestWorld.Seconds(1.5f);
        Assert.True(wall == null && tile.activeSelf);
        FireAt(-4, 4);
        TestWorld.Seconds(1.5f);
        Assert.True(mesh == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Contains("Play_GeneratorSound", AkSoundEngine.postedEvents);
    }
}
