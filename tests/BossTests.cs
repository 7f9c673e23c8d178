using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

// The five bosses, the boss arena camera and the force shield, each built in a level as its scene holds it
public class BossTests
{
    // Job 27: the Copier spawns speed nodes that chase the player, takes the player's shots and explodes
    [Fact]
    public void CopierSpawnsChasersAndFallsToThePlayersShots()
    {
        CopierFSM copier = null;
        Player player = Level(() =>
        {
            copier = Copier(20f, 40f);
            copier.totalSpawns = 2;
            copier.spawningTime = 0.3f;
            copier.speedNode = Node(Engine.Prefab("SpeedNode"), 4f);
        });
        TestWorld.Seconds(1.5f);
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Tier1");
        Assert.Equal(2, nodes.Length);
        Assert.All(nodes, n => Assert.True(n.transform.position.z < 15f));
        Fire(player);
        TestWorld.Seconds(2.5f);
        Assert.True(copier == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
    }

    // Job 27, phase change: at half health the Copier patrols and its touch is harmless; below half it charges the
    // player after each wave, past its waypoints, and its touch hurts
    [Fact]
    public void CopierChargesAndHurtsOnlyBelowHalfHealth()
    {
        CopierFSM copier = null;
        Player player = Level(() =>
        {
            copier = Copier(10f, -10f);
            copier.moveSpeed = 10f;
            copier.chargeDamage = 20;
            copier.chargeSpeed = 30f;
        });
        float full = player.currentHealth;
        copier.ApplyDamage(50f);
        TestWorld.Seconds(2.5f);
        Assert.True(copier.transform.position.z < -5f);
        Assert.Equal(full, player.currentHealth);
        copier.ApplyDamage(1f);
        TestWorld.Seconds(3.1f);
        Assert.True(copier.transform.position.z < -15f);
        Assert.True(player.currentHealth < full);
    }

    // Job 27, issue 6 item 12: the 100-unit limit of a charge is counted per charge, so later charges still move
    [Fact]
    public void CopierChargesAgainAfterAHundredUnits()
    {
        CopierFSM copier = null;
        Level(() =>
        {
            copier = Copier(30f);
            copier.chargeSpeed = 60f;
        });
        copier.ApplyDamage(60f);
        TestWorld.Seconds(2f);
        Assert.True(copier.transform.position.z < -25f);
        TestWorld.Seconds(1.4f);
        Assert.True(copier.transform.position.z > 25f);
    }

    // Job 28: the Data Wall fires half volleys that hurt the player, and the player's shots on its lit section bring it down
    [Fact]
    public void DataWallShootsThePlayerAndFallsToItsLitSection()
    {
        DataWallFSM wall = null;
        Player player = Level(() => wall = DataWall(100f, 1));
        float full = player.currentHealth;
        TestWorld.Seconds(2f);
        Assert.True(player.currentHealth < full);
        Assert.Equal(Color.red, wall.wallSections[0].GetComponent<Renderer>().material.color);
        Fire(player);
        TestWorld.Seconds(2f);
        Assert.True(wall == null);
    }

    // Job 28: a hit on an unlit (blue) section does nothing; the lit (red) one takes it
    [Fact]
    public void DataWallTakesHitsOnlyOnItsLitSection()
    {
        DataWallFSM wall = null;
        Player player = Level(() => wall = DataWall(50f, 2));
        GameObject lit = wall.wallSections.Single(s => s.GetComponent<Renderer>().material.color.Equals(Color.red));
        GameObject unlit = wall.wallSections.Single(s => s.GetComponent<Renderer>().material.color.Equals(Color.blue));
        ShootAt(player, unlit);
        TestWorld.Seconds(0.5f);
        Assert.True(wall != null);
        ShootAt(player, lit);
        TestWorld.Seconds(0.5f);
        Assert.True(wall == null);
    }

    // Job 28, the Data Wall's turns: idle, then a half attack (left half, then right half), idle, then a gap attack
    // that leaves three neighbouring positions silent
    [Fact]
    public void DataWallAttacksInTurns()
    {
        Level(() => DataWall(100f, 1));
        TestWorld.Seconds(0.55f);
        Assert.Empty(Shots());
        TestWorld.Seconds(0.1f);
        Assert.Equal(new[] { -2f, -1f }, Shots());
        TestWorld.Seconds(0.2f);
        Assert.Equal(new[] { -2f, -1f, 0f, 1f, 2f }, Shots());
        TestWorld.Seconds(0.5f);
        Assert.Equal(7, Shots().Length);
    }

    // Job 29: the Hard Drive opens in its start state, a swipe then its saw at the player, then idles; it takes the
    // player's shots on its hitbox and is destroyed when its health runs out (issue 11, item 7)
    [Fact]
    public void HardDriveFallsToThePlayersShots()
    {
        HardDriveFSM drive = null;
        Player player = Level(() =>
        {
            GameObject go = Point("HardDrive", new Vector3(0, 1, 10), null);
            drive = go.AddComponent<HardDriveFSM>();
            (drive.maxHealth, drive.swipeDamage, drive.sawDamage, drive.timeInIdle) = (100f, 20f, 30f, 1f);
            drive.startState = HardDriveFSM.State.Swipe;
            drive.sawSpawnPoint = Point("SawSpawnPoint", go.transform.position, go);
            Box("HardDriveHitBox", go.transform.position, new Vector3(4, 2, 2), go).AddComponent<HardDriveHitBox>();
        });
        Fire(player);
        TestWorld.Seconds(0.7f);
        Assert.True(drive != null);
        Assert.Equal(175f - player.ArmourReduction(20f) - player.ArmourReduction(30f), player.currentHealth, 3);
        TestWorld.Seconds(0.5f);
        Assert.True(drive == null);
    }

    // Job 30: T.O.M. fires from its outer ring at the player; the player's shots break the outer ring, then the core
    [Fact]
    public void TomShootsThePlayerAndLosesItsRingsToTheirShots()
    {
        TOMFSM tom = null;
        Player player = Level(() => tom = Tom());
        float full = player.currentHealth;
        TestWorld.Seconds(2f);
        Assert.True(player.currentHealth < full);
        GameObject outer = tom.rings[1].ring, core = tom.rings[0].ring;
        Fire(player);
        TestWorld.Seconds(1f);
        Assert.True(outer == null);
        Assert.True(core != null && tom != null);
        TestWorld.Seconds(0.5f);
        Assert.True(tom == null);
    }

    // Job 30, rings: T.O.M. fires only in its spin (after its idle pause), from the ring it is on: once the outer
    // ring breaks, the inner ring's positions fire
    [Fact]
    public void TomFiresInItsSpinFromTheRingItIsOn()
    {
        TOMFSM tom = null;
        Level(() => tom = Tom());
        TestWorld.Seconds(0.4f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyBullet"));
        TestWorld.Seconds(0.4f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("EnemyBullet").Length);
        tom.ApplyDamage(50f);
        TestWorld.Seconds(3.2f);
        GameObject[] shots = GameObject.FindGameObjectsWithTag("EnemyBullet");
        Assert.NotEmpty(shots);
        Assert.All(shots, s => Assert.Equal(3f, s.transform.position.x, 3));
    }

    // Job 31: X-Man shoots the player; its health bar shows a segment per 125 health (none past its maximum), the
    // last one filled by the rest, follows the player's shots and hides when X-Man explodes
    [Fact]
    public void XManShootsThePlayerAndFallsToTheirShots()
    {
        XManFSM xman = null;
        XManHPManager bar = null;
        Player player = Level(() =>
        {
            xman = XMan();
            xman.shootBullets = true;
            xman.bullet = Projectile<XManShoot>("XManBullet");
            xman.bullet.GetComponent<XManShoot>().bulletDamage = 10f;
            bar = xman.gameObject.AddComponent<XManHPManager>();
            bar.hpbar = new GameObject("BossHPBar");
            bar.hpbar2 = new GameObject("BossHPBar2");
            bar.healthBar.AddRange(new[] { Segment(), Segment() });
            bar.activeHealthSegments.AddRange(new[] { Segment(), Segment(), Segment() });
        });
        Image first = bar.healthBar[0], second = bar.healthBar[1];
        float full = player.currentHealth;
        TestWorld.Seconds(1f);
        Assert.True(player.currentHealth < full);
        Assert.True(bar.hpbar.activeSelf);
        Assert.Equal(2, bar.activeHealthSegments.Count);
        Assert.False(bar.inactiveHealthSegments.Single().gameObject.activeSelf);
        Fire(player);
        TestWorld.Seconds(0.8f);
        Assert.Equal(new[] { 1f, 0.6f }, new[] { first.fillAmount, second.fillAmount });
        TestWorld.Seconds(0.7f);
        Assert.Equal(new[] { 0.8f, 0f }, new[] { first.fillAmount, second.fillAmount });
        TestWorld.Seconds(1.8f);
        Assert.False(bar.hpbar.activeSelf);
        Assert.True(xman == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
    }

    // Job 31, lasers: the X-Man's laser hurts the player in its path while on, then goes off for laserOffTimer
    [Fact]
    public void XManLaserHurtsOnlyWhileOn()
    {
        XManFSM xman = null;
        Player player = Level(() =>
        {
            xman = XMan();
            xman.shootLasers = true;
            xman.laserDamage = 1f;
            xman.laserLength = 30f;
            xman.laserTimer = 0.5f;
            xman.laserOffTimer = 1f;
            xman.attackSpeed = 3f;
        });
        LineRenderer line = xman.shootPos[0].GetComponent<LineRenderer>();
        float full = player.currentHealth;
        TestWorld.Seconds(0.3f);
        Assert.Equal(0.5f, line.positions[1].z, 1);
        Assert.True(player.currentHealth < full);
        TestWorld.Seconds(0.5f);
        float after = player.currentHealth;
        Assert.False(line.enabled);
        TestWorld.Seconds(2f);
        Assert.Equal(after, player.currentHealth);
        TestWorld.Seconds(0.5f);
        Assert.True(player.currentHealth < after);
    }

    // Job 31, the laser beam: an arm of the spinning X-Man hurts the player once as it sweeps over them, and is gone
    // after its lifetime
    [Fact]
    public void XManLaserBeamSweepsOverThePlayer()
    {
        XManFSM xman = null;
        GameObject beam = null;
        Player player = Level(() =>
        {
            xman = XMan();
            xman.rotateSpeed = 3f;
            beam = Box("LaserBeam", new Vector3(10, 1, 10), new Vector3(14, 1, 1), xman.gameObject, true);
            XManLaser laser = beam.AddComponent<XManLaser>();
            laser.bulletDamage = 10;
            laser.lifetime = 2f;
        });
        float full = player.currentHealth;
        TestWorld.Seconds(0.3f);
        Assert.Equal(full, player.currentHealth);
        TestWorld.Seconds(0.7f);
        Assert.Equal(full - player.ArmourReduction(10f), player.currentHealth, 3);
        TestWorld.Seconds(1f);
        Assert.True(beam == null);
    }

    // Job 32: walking into the boss arena takes the camera to the arena's view; the force shield power-up fires a
    // shield that holds the Tier 1 node it meets (the node stops on its own) and is gone with it
    [Fact]
    public void ArenaCameraAndForceShield()
    {
        GameObject view = null, node = null;
        Player player = Level(() =>
        {
            view = Point("ArenaView", new Vector3(0, 30, -5), null);
            Box("ArenaTrigger", new Vector3(0, 1, 2), new Vector3(6, 2, 2), null, true).AddComponent<BossCamera>().camPosition = view;
            Box("ForceShieldPickup", new Vector3(0, 1, 0), new Vector3(1, 1, 1), null, true).tag = "ForceShield";
            node = Node(Box("Node", new Vector3(0, 1, 8), new Vector3(1, 1, 1), null), 1f);
        });
        node.GetComponent<BaseMobScript>().MoveToPlayer();
        Transform camera = GameObject.FindGameObjectWithTag("PlayerCamera").transform;
        Aim();
        InputAction.SetValue("Move", new Vector2(0, 1));
        TestWorld.Seconds(2f);
        InputAction.Release("Move");
        Assert.True(Vector3.Distance(view.transform.position, camera.position) < 0.01f);
        InputAction.Press("Powerups");
        TestWorld.Seconds(1.5f);
        Assert.Equal("ForceShield(Clone)", node.transform.parent.name);
        Assert.True(node.GetComponent<BoxCollider>().isTrigger);
        Assert.True(node.transform.position.z > 8f);
        Vector3 held = node.transform.localPosition;
        TestWorld.Seconds(0.5f);
        Assert.True(Vector3.Distance(held, node.transform.localPosition) < 0.01f);
        TestWorld.Seconds(1.5f);
        Assert.True(node == null);
    }

    // Level 3 with the arena `build` adds
    static Player Level(System.Action build)
    {
        Random.InitState(1);
        return TestWorld.Level(3, build);
    }

    // The Copier at z on the player's line, at its first waypoint
    static CopierFSM Copier(params float[] waypointZ)
    {
        var at = new Vector3(0, 1, waypointZ[0]);
        GameObject go = Point("Copier", at, null);
        go.AddComponent<Rigidbody>().useGravity = false;
        CopierFSM copier = go.AddComponent<CopierFSM>();
        copier.maxHealth = 100f;
        copier.moveSpeed = 2f;
        copier.idleTimer = 0.2f;
        copier.timeInCharge = 1f;
        copier.chargeWindUpTime = 0.3f;
        copier.chargeCooldown = 0.3f;
        copier.movePoints = waypointZ.Select(z => Point("CopierPoint", new Vector3(0, 1, z), go)).ToArray();
        copier.spawnPos = new[] { Point("SpawnLeft", at + new Vector3(-3, 0, -2), go), Point("SpawnRight", at + new Vector3(3, 0, -2), go) };
        copier.deathExplosion = Engine.Prefab("CopierExplosion");
        copier.deathExplosion.tag = "Explosion";
        Box("CopierHitBox", at, new Vector3(4, 2, 4), go).AddComponent<CopierHitBoxScript>();
        return copier;
    }

    // A wall of `sections` sections at z = 20 with five firing positions at x = -2..2 facing the player
    static DataWallFSM DataWall(float health, int sections)
    {
        var go = new GameObject("DataWall");
        DataWallFSM wall = go.AddComponent<DataWallFSM>();
        wall.health = health;
        wall.damage = 10f;
        wall.bulletSpeed = 20f;
        wall.wallSectionTimer = 100f;
        wall.halfPhaseTimer = 0.5f;
        wall.halfNumberOfShots = 2;
        wall.halfShotTimer = 0.1f;
        wall.gapPhaseTimer = 0.8f;
        wall.gapNumberOfShots = 1;
        wall.gapShotTimer = 0.1f;
        wall.wallSections = Enumerable.Range(0, sections).Select(i =>
        {
            GameObject s = Box("WallSection", new Vector3((i * 2 - sections + 1) * 3f, 1, 20), new Vector3(4, 2, 1), go);
            s.AddComponent<MeshRenderer>().material = new Material();
            s.AddComponent<DataWallHitBox>();
            return s;
        }).ToArray();
        wall.firingPositions = Enumerable.Range(-2, 5).Select(x => Point("FirePos", new Vector3(x, 1, 19), go, 180f)).ToArray();
        wall.bullet = Projectile<DataWallShoot>("WallBullet");
        return wall;
    }

    static float[] Shots() => GameObject.FindGameObjectsWithTag("EnemyBullet").Select(s => (float)System.Math.Round(s.transform.position.x, 3)).OrderBy(x => x).ToArray();

    // T.O.M. at z = 20: a core (50 health, firing from x = 3) inside an outer ring (50 health, firing from x = -3 and 0)
    static TOMFSM Tom()
    {
        GameObject go = Point("TOM", new Vector3(0, 1, 20), null);
        TOMFSM tom = go.AddComponent<TOMFSM>();
        tom.damage = 10f;
        tom.bulletSpeed = 20f;
        tom.idleTimer = 0.5f;
        tom.timeInNormalAttack = 1f;
        tom.normalFireRate = 0.25f;
        tom.bullet = Projectile<TOMShoot>("TomBullet");
        tom.rings = new[] { Ring(go, "Core", 2f, 3f), Ring(go, "OuterRing", 6f, -3f, 0f) };
        return tom;
    }

    static MultiDimensionalInt Ring(GameObject tom, string name, float size, params float[] fireX)
    {
        GameObject ring = Box(name, tom.transform.position, new Vector3(size, 2, size), tom, true);
        ring.AddComponent<TOMHitbox>();
        // the shots fly along the position's local x: turned to send them at the player
        GameObject[] fire = fireX.Select(x => Point("FirePos", new Vector3(x, 1, 20 - size / 2 - 1), ring, 90f)).ToArray();
        return new MultiDimensionalInt { ring = ring, health = 50f, firePos = fire };
    }

    // X-Man at z = 10, still, with a shooting position facing the player (with its laser line)
    static XManFSM XMan()
    {
        GameObject go = Point("XMan", new Vector3(0, 1, 10), null);
        XManFSM xman = go.AddComponent<XManFSM>();
        xman.maxHealth = 250f;
        xman.isImmobile = true;
        xman.attackSpeed = 0.5f;
        xman.deathExplosion = Engine.Prefab("XManExplosion");
        xman.deathExplosion.tag = "Explosion";
        xman.shootPos = new[] { Point("ShootPos", new Vector3(0, 1, 8), go, 180f) };
        xman.shootPos[0].AddComponent<LineRenderer>();
        Box("XManHitBox", go.transform.position, new Vector3(3, 2, 2), go).AddComponent<xManHitBox>();
        return xman;
    }

    static Image Segment() => new GameObject("Segment").AddComponent<Image>();

    static GameObject Point(string name, Vector3 position, GameObject parent, float yaw = 0f)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.position = position;
        go.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return go;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, GameObject parent, bool trigger = false)
    {
        GameObject go = Point(name, position, parent);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    // A speed node (Tier 1) that chases the player
    static GameObject Node(GameObject go, float speed)
    {
        go.tag = "Tier1";
        go.AddComponent<NavMeshAgent>();
        BaseMobScript node = go.AddComponent<BaseMobScript>();
        node.enemyType = BaseMobScript.EnemyEnum.SpeedNode;
        node.maxHealth = 100f;
        node.moveSpeed = speed;
        return go;
    }

    // An enemy shot as its prefab holds it: a trigger sphere on a body without gravity
    static GameObject Projectile<T>(string name) where T : Component
    {
        GameObject shot = Engine.Prefab(name);
        shot.tag = "EnemyBullet";
        shot.AddComponent<Rigidbody>().useGravity = false;
        shot.AddComponent<SphereCollider>().isTrigger = true;
        shot.AddComponent<T>();
        return shot;
    }

    // The player's shots are never critical, so that a bullet's damage is the player's
    static void Solid(Player player)
    {
        player.baseCriticalChance = 0f;
    }

    // The mouse below the middle of the screen: the player turns to face +z (away from the camera)
    static void Aim() => InputAction.SetValue("FireDirection2", new Vector2(Screen.width / 2f, 0f));

    static void Fire(Player player)
    {
        Solid(player);
        Aim();
        InputAction.Press("Shoot");
    }

    // One of the player's own bullets, fired at a target from 3 units in front of it
    static void ShootAt(Player player, GameObject target)
    {
        Solid(player);
        Object.Instantiate(player.bullet, target.transform.position - new Vector3(0, 0, 3), Quaternion.identity);
    }
}
