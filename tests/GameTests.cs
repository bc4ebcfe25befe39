using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, each through play's scene and typed input, then the rules those rest on.
public class GameTests
{
    static void Play(string scene, params string[] lines)
    {
        Game.Load(scene);
        Step(lines);
    }

    static void Step(params string[] lines)
    {
        foreach (string line in lines)
            Game.Step(line);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static int Count(string name) => Host.Scene().Count(o => o.name == name);
    static ChargeBlast Gun => Find("Gun").GetComponent<ChargeBlast>();
    static Rigidbody2D Ship => Find("Player").GetComponent<Rigidbody2D>();
    static WinLoseOrBEAM Manager => Find("GameManager").GetComponent<WinLoseOrBEAM>();

    [Fact]
    public void WasdMovesTheShip()
    {
        Play("level", "50 D");
        Assert.InRange(Ship.transform.position.x, 2.6f, 2.8f);
        Assert.Equal(0f, Ship.transform.position.y, 3);
    }

    [Fact]
    public void TheCameraFollowsTheShip()
    {
        Play("level", "50 D", "100");
        Assert.Equal(Ship.transform.position.x, Find("Main Camera").transform.position.x, 1);
    }

    [Fact]
    public void TheGunAimsAtTheMouse()
    {
        Play("level", "1 @0,5");
        Assert.Equal(1f, Gun.projectileSpawn.up.y, 2);
        Step("1 @-5,0");
        Assert.Equal(-1f, Gun.projectileSpawn.up.x, 2);
        Step("1 @0,25"); // beyond the platform: no collider under the mouse
        Assert.Equal(1f, Gun.projectileSpawn.up.y, 2);
    }

    [Fact]
    public void AChargedShotGrowsFiresWithRecoilAndGivesTheMeterBack()
    {
        Play("level", "1 @5,0", "50 Mouse0 @5,0");
        GameObject shot = Find("Shot(Clone)");
        Assert.InRange(shot.transform.localScale.x, 2.2f, 2.4f);
        Assert.InRange(shot.GetComponent<Rigidbody2D>().mass, 2f, 30f); // heavier, towards maxScale*6
        Assert.True(Gun.projectilePath.GetComponent<LineRenderer>().enabled);
        Assert.Equal(80.4f, Gun.bulletMeter, 1);
        Step("1 @5,0");
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.x > 7f);
        Assert.True(Ship.velocity.x < -1.5f);
        Step("160");
        Assert.False(Gun.projectilePath.GetComponent<LineRenderer>().enabled);
        Assert.True(shot == null);
        Assert.Equal(100f, Gun.bulletMeter, 2);
    }

    [Fact]
    public void PickupsSetTheModes()
    {
        Play("level", "40 S");
        Assert.True(Gun.reverseRecoilMode && Gun.altFireUnlocked);
        Assert.True(Find("recoil") == null);
        Step("40 S");
        Assert.True(Gun.blackHoleMode);
        Assert.False(Gun.reverseRecoilMode);
    }

    [Fact]
    public void AltFireInRecoilAndPulseModes()
    {
        Play("level", "40 S", "30", "50 Mouse1 @0,5", "1 @0,5");
        Assert.True(Ship.velocity.y < -3.5f);

        // the pulse bomb stays with the ship and pushes the rushing charger away
        Play("level", "40 W", "1 Mouse1");
        Assert.Equal(1, Count("PulseBomb(Clone)"));
        Assert.False(Gun.altFireUnlocked);
        Step("140 A", "300");
        Assert.True(Gun.altFireUnlocked);
        Assert.True(Find("Charger").transform.position.x < -13f);
        Assert.Equal(-8.18f, Ship.transform.position.x, 1);
    }

    [Fact]
    public void AnEnemyDeathChargesABeamThatPushesAndRefunds()
    {
        Play("level", "1 @5,0", "160 Mouse0 @5,0", "1 @5,0", "200");
        Assert.True(Find("Shooter") == null);
        Assert.True(Gun.BEAMMode);
        Assert.False(Manager.winScreen.activeSelf); // the charger and the boss are left
        Step("300 Mouse1 @-5,0");
        Assert.Equal(1, Count("BEAM(Clone)"));
        Step("100 Mouse1 @-5,0", "100");
        Assert.True(Find("Charger") == null);
        Assert.False(Gun.BEAMMode);
        Assert.Equal(0, Count("BEAM(Clone)"));
        Assert.Equal(100f, Gun.bulletMeter);
    }

    [Fact]
    public void AHydraHeadFiresBesideTheShip()
    {
        Play("level", "40 A", "20", "60 Mouse0 @-5,0");
        Assert.Single(Find("Player").GetComponent<Powerups>().hydraHeads, h => h.activeSelf);
        Assert.Equal(2, Count("Shot(Clone)"));
    }

    [Fact]
    public void TheShooterPatrolsSpotsChargesAndFiresAtTheShip()
    {
        Play("level", "140 D", "50");
        Assert.True(Find("Shooter").transform.position.y > 1f);
        Assert.True(Find("Shooter").GetComponent<EnemyAI>().TrackPlayer);
        Assert.Equal(1, Count("EnemyShot(Clone)"));
        Assert.InRange(Find("EnemyShot(Clone)").GetComponent<Rigidbody2D>().mass, 1f, 15f); // towards maxScale*3
        Step("100");
        Assert.True(Ship.transform.position.x < 6f);
    }

    [Fact]
    public void TheChargerPatrolsSpotsAndRushesTheShip()
    {
        Play("level", "140 A", "100");
        Assert.True(Find("Charger").transform.position.y > 1f);
        Assert.True(Find("Charger").GetComponent<ChargerAI>().TrackPlayer);
        Assert.Equal(-12f, Find("Charger").transform.position.x, 1);
        Step("150");
        Assert.True(Find("Charger").transform.position.x > -10f);
    }

    [Fact]
    public void TheBossShrinksWhenShotAndFiresAtTheShip()
    {
        Play("level", "150 W", "600", "1 @1,9", "100 Mouse0 @1,9", "1 @1,9", "100 @1,9");
        Assert.Equal(1.95f, Find("Boss").transform.localScale.x, 3);
        Step("80 W");
        Assert.True(Ship.transform.position.y > 10.5f);
        Assert.InRange(Find("EnemyShot(Clone)").GetComponent<Rigidbody2D>().mass, 1f, 15f);
        Step("150");
        Assert.True(Ship.transform.position.y < 8f);
    }

    [Fact]
    public void TheTowerCutsceneFreezesTheShipAndGrowsTheBoss()
    {
        Play("level", "150 W");
        Assert.False(Find("Main Camera").GetComponent<Camera>().enabled);
        Assert.False(Gun.enabled);
        float y = Ship.transform.position.y;
        Step("250 W");
        Assert.Equal(y, Ship.transform.position.y);
        Assert.Equal(2f, Find("Boss").transform.localScale.x);
        Step("250");
        Assert.True(Find("Main Camera").GetComponent<Camera>().enabled);
        Assert.True(Gun.enabled && Gun.GetComponent<MouseLook>().enabled);
        Assert.True(Find("Boss").GetComponent<BossAI>().enabled);
        Assert.True(Find("Tower") == null);
    }

    [Fact]
    public void FallingOffThePlatformLoses()
    {
        Play("level", "400 W D");
        Assert.True(Find("Player") == null);
        Assert.True(Manager.loseScreen.activeSelf);
    }

    [Fact]
    public void ReachingTheExitOrClearingEveryEnemyWins()
    {
        Play("level", "200 S");
        Assert.True(Manager.winScreen.activeSelf);

        // endless: the nuke blasts the one enemy spawned so far
        Play("endless", "1 N", "1 U", "1 K", "1 E", "450");
        Assert.True(Manager.winScreen.activeSelf);
    }

    [Fact]
    public void NatMakesTheShipInvincibleForAWhile()
    {
        Play("level", "1 N", "1 A", "1 T");
        Assert.Equal(1000000f, Ship.mass);
        Assert.Equal("Natvincible", Find("HUD").GetComponent<ModeCheck>().modeIndicator.sprite.name);
        Step("400 W D");
        Assert.True(Find("Player") != null); // off the platform and alive
        Step("650");
        Assert.True(Manager.loseScreen.activeSelf);
    }

    [Fact]
    public void NukeBlastsTheEnemiesAway()
    {
        Play("level", "1 N", "1 U", "1 K", "1 E", "350");
        Assert.True(Find("SFX").GetComponent<AudioSource>().isPlaying);
        Assert.True(Find("Shooter") != null && Find("Charger") != null);
        Step("100");
        Assert.True(Find("Shooter") == null && Find("Charger") == null);
        Assert.False(Manager.winScreen.activeSelf); // the boss is too heavy to blast
        Assert.True(Find("Player") != null);
    }

    [Fact]
    public void EndlessModeSpawnsEveryFiveSeconds()
    {
        Play("endless", "260");
        foreach (string parent in new[] { "PowerupParent", "EnemyParent", "ObstacleParent" })
            Assert.Equal(1, Find(parent).transform.childCount);
        Step("250");
        Assert.Equal(2, Find("EnemyParent").transform.childCount);
    }

    [Fact]
    public void GrassAppearsOnTheShipEveryTwoMinutes()
    {
        Play("endless", "6000");
        Assert.Equal(0, Count("Grass(Clone)"));
        Step("1");
        Assert.Equal(1, Count("Grass(Clone)"));
    }

    [Fact]
    public void TheHudShowsModeAugmentAndSpeed()
    {
        Play("level", "50 D");
        ModeCheck hud = Find("HUD").GetComponent<ModeCheck>();
        Assert.Equal(Color.blue, hud.modeIndicator.color);
        Assert.Equal(new Color(1f, 0.5f, 0f, 1f), hud.augmentIndicator.color);
        Assert.Equal("3m/s", Gun.speedcounter.text);
    }

    [Fact]
    public void TheRefundStopsAtTheMetersMaximum()
    {
        Play("level", "1 @5,0", "50 Mouse0 @5,0");
        Gun.maxBulletMeter = 90f;
        Step("1 @5,0", "160");
        Assert.Equal(90f, Gun.bulletMeter);
    }

    [Fact]
    public void TheNormalPickupLocksAltFire()
    {
        Play("level", "40 W", "40 W", "1 Mouse1");
        Assert.False(Gun.altFireUnlocked);
        Assert.True(Gun.pulseMode);
        Assert.Equal(0, Count("PulseBomb(Clone)"));
    }

    [Fact]
    public void EndlessSpawnNeverUsesTheSameSpawnPointTwiceInARow()
    {
        Play("endless", "1");
        Transform parent = Find("PowerupParent").transform;
        Vector3 last = Vector3.one;
        for (int i = 0; i < 12; i++)
        {
            Step("250");
            Vector3 spawned = parent.GetChild(parent.childCount - 1).position;
            Assert.NotEqual(last, spawned);
            last = spawned;
        }
    }
}
