/*
 * Builds the two scenes by making objects and adding and wiring their components by hand. Both
 * Level and Endless start with Common, which clears the host, seeds Random, sets the layer
 * collisions and runs Prefabs before it builds the shared objects and the ship. The prefab fields
 * and playerMask are static state that Prefabs and Common fill and that Gun, Shooter and the boss
 * wiring read later, so that order must be kept. Later lookups such as
 * GameObject.Find("GameManager") work only because Common has already made those objects.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Builds the game's scenes as the Unity editor holds them: objects, components, wired fields, prefabs and
// the project's Physics 2D settings. Positions are world units; the platform spans -20..20 on both axes.
public static class Scenes
{
    /// <summary>
    /// Set again by Prefabs on each Common call; until then they are null, so any wiring that reads
    /// them must come after Prefabs.
    /// </summary>
    static GameObject shot, blackHoleShot, pulseBomb, beam, enemyShot, nuke, grass;
    /// <summary>
    /// A bit mask with only the Player layer's bit set; if Player were layer 3, it would be 1
    /// &lt;&lt; 3 = 8.
    /// </summary>
    static int playerMask;

    public static void Level()
    {
        GameObject player = Common();
        Pickup("hydra", -3f, 0f);
        Pickup("giant", 3f, 0f);
        Pickup("pulse", 0f, 3f);
        // Pickup names this pickup "normal" because its tag is Untagged.
        Pickup("Untagged", 0f, 5f);
        Pickup("recoil", 0f, -3f);
        Pickup("blackhole", 0f, -5f);
        // Each enemy patrols between two points four units apart vertically, the shooter on the
        // right edge and the charger mirrored at x -12.
        Shooter("Shooter", 12f, 0f, Route(12f, 2f, 12f, -2f));
        Charger("Charger", -12f, 0f, Route(-12f, 2f, -12f, -2f));

        GameObject exit = Make("Exit", 0f, -10f);
        Box(exit, 1f, true);
        // Found by name, which works because Common has just created GameManager.
        exit.AddComponent<Exit>().winloseOrBeam = GameObject.Find("GameManager").GetComponent<WinLoseOrBEAM>();

        // The Enemy tag puts the boss in Status's enemy list and lets CheckWin's FindWithTag see
        // it.
        GameObject boss = Make("Boss", 0f, 17f, null, "Enemy", "Enemy");
        Box(boss, 1f, false);
        Rigidbody2D bossRb = Body(boss, 100000f, 100000f); // heavy until shots lighten it (BossShrink)
        boss.AddComponent<DeathType_Fall>();
        // The boss's shots start 1.2 units along its +x, like the common enemies' shots.
        ProjectilePath bossPath = Locale(boss.transform, 1.2f, 0f);
        var bossAI = boss.AddComponent<BossAI>();
        var bossAttack = boss.AddComponent<BossChargeAttack>();
        boss.AddComponent<BossShrink>();
        // The boss AI starts disabled; the same component is handed to the Cutscene below.
        bossAI.enabled = false;
        bossAI.bossChargeAttack = bossAttack;
        bossAI.rb = bossRb;
        SetRoute(bossAI, Route(-4f, 17f, 4f, 17f));
        bossAttack.projectile = enemyShot;
        // Both boss projectile slots use the ordinary enemy shot prefab.
        bossAttack.blackholeProjectile = enemyShot;
        bossAttack.enemy = bossRb;
        // The spawn point and the locale are the same transform.
        bossAttack.projectileSpawn = bossAttack.locale = bossPath.transform;
        bossAttack.detectionLayer = playerMask;
        bossAttack.bossAI = bossAI;
        bossAttack.projectilePath = bossPath;

        var cutscene = Make("Cutscene", 0f, 0f).AddComponent<Cutscene>();
        cutscene.Boss = boss;
        cutscene.bossAnim = boss.AddComponent<Animator>();
        cutscene.bossAI = bossAI;
        cutscene.projectilepath = bossPath;
        cutscene.bossChargeAttack = bossAttack;

        // The tower is a 2-unit trigger at (0, 9), and its cutscene camera is made at that same
        // point.
        GameObject tower = Make("Tower", 0f, 9f);
        Box(tower, 2f, true);
        var start = tower.AddComponent<StartTowerViewCutscene>();
        start.MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        start.CutsceneCamera = Make("Cutscene Camera", 0f, 9f).AddComponent<Camera>();
        start.cutsceneAnim = start.CutsceneCamera.gameObject.AddComponent<Animator>();
        start.cutscene = cutscene;
        start.player = player;
        // This is the same array that Common filled, not a copy of the heads.
        start.hydraHeads = player.GetComponent<Powerups>().hydraHeads;
    }

    public static void Endless()
    {
        GameObject player = Common();
        var pickups = new List<GameObject>();
        foreach (string tag in new[] { "hydra", "recoil", "blackhole", "giant", "pulse", "Untagged" })
            pickups.Add(Host.Prefab(Pickup(tag, 0f, 0f)));
        GameObject obstacle = Make("Obstacle", 0f, 0f);
        // Unlike the pickups, the obstacle is a solid box, not a trigger.
        Box(obstacle, 1f, false);

        // IDs 0, 1 and 2 sit at distances 6, 10 and 14, and each spawner's own transform is its
        // spawn transform.
        EndlessSpawn powerups = Spawner(0, "Powerup", 6f);
        powerups.powerupSpawn = powerups.transform;
        powerups.powerupPrefabs = pickups;
        EndlessSpawn enemies = Spawner(1, "Enemy", 10f);
        enemies.enemySpawn = enemies.transform;
        // A null route goes through SetRoute unchanged, so spawned shooters hold no patrol route.
        enemies.enemyPrefabs = new List<GameObject> { Host.Prefab(Shooter("Shooter", 0f, 0f, null)) };
        EndlessSpawn obstacles = Spawner(2, "Obstacle", 14f);
        obstacles.obstacleSpawn = obstacles.transform;
        obstacles.obstaclePrefabs = new List<GameObject> { Host.Prefab(obstacle) };

        // Status reports a grass count only when this component is on GameManager.
        var touchGrass = GameObject.Find("GameManager").AddComponent<TouchGrass>();
        touchGrass.grass = grass;
        touchGrass.player = player;
    }

    // an EndlessSpawn whose own children are its four spawn points, at distance d on the axes, and a parent for what it spawns
    static EndlessSpawn Spawner(int id, string what, float d)
    {
        GameObject spawner = Make(what + "Spawner", 0f, 0f);
        // For example, d = 6 gives the spawn points (6, 0), (-6, 0), (0, 6) and (0, -6) under the
        // spawner.
        foreach (var (x, y) in new[] { (d, 0f), (-d, 0f), (0f, d), (0f, -d) })
            Make("SpawnPoint", x, y, spawner.transform);
        var spawn = spawner.AddComponent<EndlessSpawn>();
        spawn.SpawnID = id;
        // One object fills all three parent slots; its name, such as "EnemyParent", is what Status
        // looks up to count children.
        spawn.powerupParent = spawn.enemyParent = spawn.obstacleParent = Make(what + "Parent", 0f, 0f);
        return spawn;
    }

    // what both scenes hold: settings, prefabs, game manager, sound, cameras, HUD, platform and the ship; returns the ship
    static GameObject Common()
    {
        // Clearing first lets a later Load start from an empty scene, and seed 7 makes the Random
        // sequence repeat from run to run.
        Host.Clear();
        Random.InitState(7);
        int charging = LayerMask.NameToLayer("Charging");
        // The Charging layer passes through the player and enemies; Bullet moves a shot onto this
        // layer in Start.
        Physics2D.IgnoreLayerCollision(charging, LayerMask.NameToLayer("Player"), true);
        Physics2D.IgnoreLayerCollision(charging, LayerMask.NameToLayer("Enemy"), true);
        playerMask = 1 << LayerMask.NameToLayer("Player");
        Prefabs();

        var manager = Make("GameManager", 0f, 0f).AddComponent<WinLoseOrBEAM>();
        manager.winScreen = Make("WinScreen", 0f, 0f);
        manager.loseScreen = Make("LoseScreen", 0f, 0f);
        manager.winScreen.SetActive(false);
        manager.loseScreen.SetActive(false);
        var sfx = Make("SFX", 0f, 0f).AddComponent<AudioSource>();

        GameObject camera = Make("Main Camera", 0f, 0f);
        // The camera sits at z -10, in front of the z 0 plane where everything else is placed.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Camera mainCamera = camera.AddComponent<Camera>();
        var tracker = camera.AddComponent<PlayerTracker>();

        GameObject platform = Make("Platform", 0f, 0f, null, "Environment");
        Box(platform, 40f, true);

        GameObject player = Make("Player", 0f, 0f, null, "Player", "Player");
        tracker.player = player.transform;
        Box(player, 1f, false);
        // Mass 1 with linear drag 5; enemies get drag 1, so the ship slows down faster.
        Rigidbody2D rb = Body(player, 1f, 5f);
        var sprite = player.AddComponent<SpriteRenderer>();
        sprite.sprite = new Sprite { name = "Ship" };
        player.AddComponent<PlayerMovement>();
        var death = player.AddComponent<DeathType_Fall>();
        var invincible = player.AddComponent<IamINVINCIBLE>();
        invincible.player = rb;
        invincible.playerSprite = sprite;
        invincible.InvincibleSprite = new Sprite { name = "Invincible" };
        invincible.death = death;
        var fireball = player.AddComponent<IcastFIREBALL>();
        fireball.nuke = nuke;
        fireball.audio = sfx;
        fireball.priming = new AudioClip { name = "Priming", length = 8f };

        GameObject gun = Make("Gun", 0f, 0f, player.transform);
        // The main gun's ChargeBlast is the one that the manager, Powerups, the HUD and Status all
        // read.
        ChargeBlast chargeBlast = Gun(gun, rb, sprite);
        manager.chargeblast = chargeBlast;
        var look = gun.AddComponent<MouseLook>();
        look.playerCamera = mainCamera;
        var powerups = player.AddComponent<Powerups>();
        powerups.chargeblast = chargeBlast;
        // The mask has only the Powerup layer's bit set, which is the layer that Pickup puts on
        // each pickup.
        powerups.powerups = 1 << LayerMask.NameToLayer("Powerup");
        powerups.playerRb = rb;
        powerups.hydraHeads = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The heads sit 1.3 units above and below the gun, each with its own ChargeBlast that
            // shares the ship's body and sprite; they start inactive.
            powerups.hydraHeads[i] = Make("HydraHead", 0f, i == 0 ? 1.3f : -1.3f, gun.transform);
            Gun(powerups.hydraHeads[i], rb, sprite);
            powerups.hydraHeads[i].SetActive(false);
        }

        GameObject hud = Make("HUD", 0f, 0f);
        var modeCheck = hud.AddComponent<ModeCheck>();
        modeCheck.chargeblast = chargeBlast;
        modeCheck.modeIndicator = Make("ModeIndicator", 0f, 0f, hud.transform).AddComponent<Image>();
        modeCheck.augmentIndicator = Make("AugmentIndicator", 0f, 0f, hud.transform).AddComponent<Image>();
        modeCheck.invincible = invincible;
        modeCheck.natvincible = new Sprite { name = "Natvincible" };
        // This text is what Status prints as speed.
        chargeBlast.speedcounter = Make("SpeedCounter", 0f, 0f, hud.transform).AddComponent<TextMeshProUGUI>();
        return player;
    }

    // a ChargeBlast on the gun or a hydra head, with its projectile spawn in front
    static ChargeBlast Gun(GameObject gun, Rigidbody2D player, SpriteRenderer sprite)
    {
        var chargeBlast = gun.AddComponent<ChargeBlast>();
        chargeBlast.projectilePath = Locale(gun.transform, 1.1f, 0f);
        chargeBlast.projectileSpawn = chargeBlast.locale = chargeBlast.projectilePath.transform;
        chargeBlast.projectile = shot;
        chargeBlast.blackHoleProjectile = blackHoleShot;
        chargeBlast.pulseBomb = pulseBomb;
        chargeBlast.BEAM = beam;
        chargeBlast.player = player;
        chargeBlast.playerSprite = sprite;
        return chargeBlast;
    }

    static void Prefabs()
    {
        // Shot returns the Rigidbody2D, so .gameObject is the object made into a prefab; player
        // shots are tagged projectile and the enemy shot is Untagged.
        shot = Host.Prefab(Shot("Shot", "projectile").gameObject);
        shot.AddComponent<Bullet>();
        blackHoleShot = Host.Prefab(Shot("BlackHoleShot", "projectile").gameObject);
        blackHoleShot.AddComponent<Bullet>();
        enemyShot = Host.Prefab(Shot("EnemyShot", "Untagged").gameObject);
        enemyShot.AddComponent<EnemyBullet>();

        pulseBomb = Host.Prefab(Make("PulseBomb", 0f, 0f));
        Box(pulseBomb, 4f, true);
        // The pulse bomb is a 4-unit trigger with nuke force 5000, while the nuke below is a
        // 40-unit trigger, as wide as the platform.
        pulseBomb.AddComponent<Nuke>().nukeForce = 5000f;

        nuke = Host.Prefab(Make("Nuke", 0f, 0f));
        Box(nuke, 40f, true);
        nuke.AddComponent<Nuke>().boom = new AudioClip { name = "Boom", length = 2f };
        // The Animator reports 1.5 as the length of its current clip.
        nuke.AddComponent<Animator>().clipLength = 1.5f;

        beam = Make("BEAM", 0f, 0f);
        GameObject child = Make("Beam", 0f, 0f, beam.transform);
        var beammmmm = child.AddComponent<Beammmmm>();
        beammmmm.BeamAnim = child.AddComponent<Animator>();
        beammmmm.box = Box(child, 1f, true);
        // The beam's hit box is a thin 0.2 × 2 trigger that starts disabled.
        beammmmm.box.size = new Vector2(0.2f, 2f);
        beammmmm.box.enabled = false;
        beammmmm.Scream = new AudioClip { name = "Scream", length = 2f };
        beammmmm.Charging = new AudioClip { name = "Charging", length = 1f };
        Host.Prefab(beam);

        grass = Host.Prefab(Make("Grass", 0f, 0f));
    }

    static Rigidbody2D Shot(string name, string tag)
    {
        GameObject obj = Make(name, 0f, 0f, null, tag);
        Box(obj, 0.2f, false);
        // Shots are 0.2-unit solid boxes with mass 1 and no drag.
        return Body(obj, 1f, 0f);
    }

    static GameObject Pickup(string tag, float x, float y)
    {
        // Every pickup is on the Powerup layer, which is the layer in the Powerups mask.
        GameObject pickup = Make(tag == "Untagged" ? "normal" : tag, x, y, null, tag, "Powerup");
        Box(pickup, 1f, true);
        return pickup;
    }

    static GameObject Shooter(string name, float x, float y, Transform route)
    {
        GameObject enemy = Enemy(name, x, y, out Rigidbody2D rb, out ProjectilePath path);
        var ai = enemy.AddComponent<EnemyAI>();
        var attack = enemy.AddComponent<EnemyChargeBlast>();
        ai.enemyChargeBlast = attack;
        ai.rb = rb;
        // The destination array is set to an empty array before the route is set.
        ai.patrolDestinations = new Transform[0];
        SetRoute(ai, route);
        attack.projectile = enemyShot;
        attack.enemy = rb;
        attack.projectileSpawn = attack.locale = path.transform;
        attack.detectionLayer = playerMask;
        attack.enemyAi = ai;
        attack.projectilePath = path;
        return enemy;
    }

    static void Charger(string name, float x, float y, Transform route)
    {
        GameObject enemy = Enemy(name, x, y, out Rigidbody2D rb, out ProjectilePath path);
        var ai = enemy.AddComponent<ChargerAI>();
        var rush = enemy.AddComponent<EnemyRushAttack>();
        ai.enemyRush = rush;
        ai.rb = rb;
        SetRoute(ai, route);
        rush.enemy = rb;
        rush.projectileSpawn = path.transform;
        rush.detectionLayer = playerMask;
        rush.enemyAi = ai;
        rush.projectilePath = path;
    }

    /// <summary>
    /// Shared by Shooter and Charger: a 1-unit solid box with mass 1 and drag 1, on the Enemy tag
    /// and layer, with its spawn point 1.2 units ahead.
    /// </summary>
    static GameObject Enemy(string name, float x, float y, out Rigidbody2D rb, out ProjectilePath path)
    {
        GameObject enemy = Make(name, x, y, null, "Enemy", "Enemy");
        Box(enemy, 1f, false);
        rb = Body(enemy, 1f, 1f);
        enemy.AddComponent<DeathType_Fall>();
        path = Locale(enemy.transform, 1.2f, 0f);
        return enemy;
    }

    // the spawn point in front of a gun or an enemy: its up points where the +x of its parent aims
    static ProjectilePath Locale(Transform parent, float x, float y)
    {
        GameObject locale = Make("Locale", x, y, parent);
        // Euler(0, 0, -90) turns local up (0, 1) onto (1, 0), which is the parent's +x.
        locale.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        locale.AddComponent<LineRenderer>();
        var path = locale.AddComponent<ProjectilePath>();
        path.projectile = locale.transform;
        return path;
    }

    static Transform Route(params float[] points)
    {
        GameObject route = Make("Route", 0f, 0f);
        // Numbers are read in x, y pairs, so Route(12, 2, 12, -2) makes two Points; an odd count
        // fails at points[i + 1].
        for (int i = 0; i < points.Length; i += 2)
            Make("Point", points[i], points[i + 1], route.transform);
        return route.transform;
    }

    // the route is a serialized protected field, as the editor sets it
    static void SetRoute(BaseAI ai, Transform route) =>
        typeof(BaseAI).GetField("patrolRouteTransform", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ai, route);

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged", string layer = "Default")
    {
        var obj = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        obj.transform.parent = parent;
        // x and y are offsets from the parent's position only, so the parent's rotation is not
        // applied; a HydraHead gets the gun's position plus (0, 1.3).
        obj.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3(x, y, 0f);
        return obj;
    }

    static BoxCollider2D Box(GameObject obj, float size, bool trigger)
    {
        var box = obj.AddComponent<BoxCollider2D>();
        // A square box whose side is size.
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject obj, float mass, float drag)
    {
        var rb = obj.AddComponent<Rigidbody2D>();
        rb.mass = mass;
        rb.drag = drag;
        return rb;
    }
}
