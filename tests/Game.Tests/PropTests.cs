/*
 * Exercises the demo level's props by spawning bullets, placing heroes and stepping frames, then
 * reading hero health, movement states, renderer flags and counts of named clones. Shoot clones a
 * prefab at a point, turned about z, and returns its BuletMover, so a test can change its mask or
 * flags before the first step. Each test loads a fresh level.
 */
using Jalleren;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PropTests
{
    /// <summary>
    /// An angle of 0 points the bullet's right axis along +x, and -90 points it along -y.
    /// </summary>
    static BuletMover Shoot(GameObject bullet, float x, float y, float angle)
    {
        return Object.Instantiate(bullet, new Vector3(x, y), Quaternion.Euler(0f, 0f, angle)).GetComponent<BuletMover>();
    }

    [Fact]
    public void BulletDamagesWhatItsFlagsSayThenExplodesAndGoes()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        HeroController two = Level.Hero("Two");
        GameObject turretBullet = Level.Find<GunTurret>().bullet;
        SpriteRenderer box = Level.Find<DestructibleBox>().GetComponent<SpriteRenderer>();

        // Three bullets: a turret bullet with its own mask, a hero bullet masked to the hero
        // layer, and a turret bullet at the box masked to the enemy layer.
        Shoot(turretBullet, -8f, 1f, 0f);
        Shoot(one.GetComponent<ShootingState>().bullet, -2.5f, 1f, 0f).collisionMask = 1 << DemoLevel.HeroLayer;
        Shoot(turretBullet, 27f, 0.5f, 0f).collisionMask = 1 << DemoLevel.EnemyLayer;
        // The box is checked every frame because a hit turns its sprite off for a few frames,
        // which one check at the end could miss.
        for (int frame = 0; frame < 10; frame++)
        {
            Level.Play("");
            Assert.True(box.enabled, "a bullet that spares enemies leaves the box unhit");
        }
        // Two ends 25 below 100 and One is unhurt, with no bullet left and one explosion per
        // bullet.
        Assert.Equal(75f, two.GetStat(HeroStatType.Health));
        Assert.Equal(100f, one.GetStat(HeroStatType.Health));
        Assert.Empty(Level.Named("HeroBullet(Clone)"));
        Assert.Empty(Level.Named("TurretBullet(Clone)"));
        Assert.Equal(3, Level.Named("Explosion(Clone)").Length);
    }

    [Fact]
    public void BulletHaltsOnAnObstacleAndGoesAfterItsLifetime()
    {
        Level.Load();
        BuletMover bullet = Shoot(Level.Hero("One").GetComponent<ShootingState>().bullet, 3f, 3f, -90f);
        // With destroyOnHit off and haltOnObstacleHit on, the downward shot stops on the ground
        // instead of vanishing; it is still there at 20 frames and gone by 65, so its lifetime
        // falls between the two.
        bullet.destoyOnHit = false;
        bullet.haltOnObstacleHit = true;

        Level.Play("20");
        Assert.Equal(0f, bullet.GetComponent<Rigidbody2D>().velocity.magnitude);
        Assert.Single(Level.Named("HeroBullet(Clone)"));
        Level.Play("45");
        Assert.Empty(Level.Named("HeroBullet(Clone)"));
    }

    [Fact]
    public void BoxFlashesWhenShotAndBreaksIntoAnExplosionAtZero()
    {
        Level.Load();
        SpriteRenderer sprite = Level.Find<DestructibleBox>().GetComponent<SpriteRenderer>();

        Shoot(Level.Hero("One").GetComponent<ShootingState>().bullet, 27f, 0.5f, 0f);
        // The loop stops at the first frame the flash hides the sprite, and gives up after ten.
        for (int frame = 0; frame < 10 && sprite.enabled; frame++)
        {
            Level.Play("");
        }
        Assert.False(sprite.enabled);
        Level.Play("8");
        Assert.True(sprite.enabled);
        // Counting before the break lets the check see only the explosion the box leaves.
        int explosions = Level.Named("Explosion(Clone)").Length;
        Level.Find<DestructibleBox>().TakeDamage(75f, HitType.Normal);
        Level.Play("");
        Assert.Null(Level.Find<DestructibleBox>());
        Assert.Equal(explosions + 1, Level.Named("Explosion(Clone)").Length);
    }

    [Fact]
    public void WallBreaksOnlyUnderDemolitionHits()
    {
        Level.Load();
        var wall = Level.Find<DestructibleWall>();

        // Neither 1000 Normal nor 1000 InstaKill damage breaks the wall, yet 1 point of
        // DemolitionStrong does.
        wall.TakeDamage(1000f, HitType.Normal);
        wall.TakeDamage(1000f, HitType.InstaKill);
        Level.Play("");
        Assert.NotNull(Level.Find<DestructibleWall>());
        wall.TakeDamage(1f, HitType.DemolitionStrong);
        Level.Play("");
        Assert.Null(Level.Find<DestructibleWall>());
        Assert.Single(Level.Named("Explosion(Clone)"));
    }

    [Fact]
    public void GasHurtsOnEntryAndEachIntervalUntilLeftAndSwitchTurnsItOffAndOn()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        var gas = Level.Find<GasDamager>();

        // At x 22 the hero is inside the gas: entry costs 20 within two frames, and one interval
        // tick costs 20 more within the next 24.
        Level.Place(one, 22f);
        Level.Play("2");
        Assert.Equal(80f, one.GetStat(HeroStatType.Health));
        Level.Play("24");
        Assert.Equal(60f, one.GetStat(HeroStatType.Health));
        Level.Place(one, 27f);
        Level.Play("60");
        Assert.Equal(60f, one.GetStat(HeroStatType.Health));
        // Switched off, the gas hides its sprite and spares a hero who enters; switched back on,
        // it hits within two frames, taking 60 down to 40.
        gas.Switch();
        Level.Place(one, 22f);
        Level.Play("60");
        Assert.Equal(60f, one.GetStat(HeroStatType.Health));
        Assert.False(gas.GetComponent<SpriteRenderer>().enabled);
        gas.Switch();
        Level.Play("2");
        Assert.Equal(40f, one.GetStat(HeroStatType.Health));
    }

    [Fact]
    public void LaserKillsOnContactAndSwitchTogglesItsRay()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        HeroController two = Level.Hero("Two");
        var laser = Level.Find<LaserDamager>();
        GameObject ray = laser.transform.Find("Laser Swichable").gameObject;

        // The first Switch turns the ray off, disabling both its collider and its sprite.
        laser.Switch();
        Assert.False(ray.GetComponent<BoxCollider2D>().enabled);
        Assert.False(ray.GetComponent<SpriteRenderer>().enabled);
        Level.Place(two, 96f);
        Level.Play("5");
        Assert.Equal(MovementState.Idle, Level.State(two));
        // Two leaves the ray before it returns, so only One, standing in it, dies.
        Level.Place(two, 90f);
        laser.Switch();
        Level.Place(one, 96f);
        Level.Play("2");
        Assert.Equal(MovementState.Dead, Level.State(one));
        Assert.Equal(MovementState.Idle, Level.State(two));
    }

    [Fact]
    public void TurretFiresAtTheFirstHeroInRangeAndAtTheNextWhenItLeaves()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        HeroController two = Level.Hero("Two");

        // One reaches range first, so across 80 frames only One takes the turret's 25; once One
        // moves out to x 40, the turret turns to Two.
        Level.Place(one, 66f);
        Level.Play("2");
        Level.Place(two, 74f);
        Level.Play("80");
        Assert.Equal(75f, one.GetStat(HeroStatType.Health));
        Assert.Equal(100f, two.GetStat(HeroStatType.Health));
        Level.Place(one, 40f);
        Level.Play("80");
        Assert.Equal(75f, one.GetStat(HeroStatType.Health));
        Assert.Equal(75f, two.GetStat(HeroStatType.Health));
    }

    [Fact]
    public void DemonicDoorsOpenOnlyWithEveryEyeClosedAndEWithAHeroInThemWins()
    {
        Level.Load(0);
        HeroController one = Level.Hero("One");
        var doors = Level.Find<DemonicDoors>();
        var boss = doors.eyes.boss.GetComponent<DemonicEye>();

        boss.state = EyeState.open;
        Level.Place(one, 86f);
        // With the boss eye open, holding E for two frames at x 86 neither opens the doors nor
        // leaves the Demo scene.
        Level.Play("2 E");
        Assert.Equal(DoorState.closed, doors.state);
        Assert.Equal("Demo", SceneManager.GetActiveScene().name);
        boss.state = EyeState.closed;
        Level.Play("");
        Assert.Equal(DoorState.open, doors.state);
        Assert.Equal("action", doors.promptText.text);
        Assert.Equal("eyeClosed", boss.GetComponent<SpriteRenderer>().sprite.name);
        Level.Place(one, 80f);
        Level.Play("2");
        Assert.Equal("", doors.promptText.text);
        Assert.False(doors.activeSprite.GetComponent<SpriteRenderer>().enabled);
        Level.Place(one, 86f);
        Level.Play("2");
        // E on its own line after standing at the doors loads OutroWin, and the hero list empties
        // with the level.
        Level.Play("E");
        Assert.Equal("OutroWin", SceneManager.GetActiveScene().name);
        Assert.Empty(Hero.All);
    }

    [Fact]
    public void LockedDoorIgnoresItsSwitch()
    {
        Level.Load();
        var door = Level.Find<DoorController>();
        // Locked before the hero interacts, the door stays closed and never starts its open
        // animation.
        door.locked = true;

        Level.Place(Level.Hero("One"), 46f);
        Level.Play("2");
        Level.Play("InteractPlayer1");
        Assert.True(door.Closed);
        Assert.False(door.anim.IsPlaying("Door Open"));
    }
}
