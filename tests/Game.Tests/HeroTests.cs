/*
 * Plays the loaded level with scripted input for both heroes and checks movement states, stats,
 * animation tracks and spawned objects for walking, jumping, crouching, aiming, dashing, damage,
 * pick-ups, energy, shooting, blinking, restart and forced states. Stats and Track are shorthands
 * for a hero's HeroStats and the animation name on one track, and Peak steps single frames to
 * measure a jump's height. Time.timeScale is a static field, so the energy test puts it back to 1
 * before it asserts.
 */
using System;
using Jalleren;
using UnityEngine;
using Xunit;

public class HeroTests
{
    static HeroStats Stats(HeroController hero)
    {
        return hero.GetComponent<HeroStats>();
    }

    static string Track(HeroController hero, int track)
    {
        // The tests use track 0 for run, 3 for shoot, 5 for hit, 10 for dying and 77 for blink.
        return hero.skeletonAnimation.state.GetCurrent(track).Animation.Name;
    }

    // Presses jump, holds it for heldFrames, and returns the highest point of the next second.
    static float Peak(HeroController hero, int heldFrames)
    {
        // The peak starts at 0, so a hero that never rises above y 0 reports 0; at Time's 1/60 s
        // frame, the 80 frames cover about 1.33 s.
        float peak = 0f;
        for (int frame = 0; frame < 80; frame++)
        {
            Level.Play(frame < heldFrames ? "JumpPlayer1" : "");
            peak = Math.Max(peak, hero.transform.position.y);
        }
        return peak;
    }

    [Fact]
    public void WalkingMovesAndFacesUntilAWallStopsItThenIdles()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        Level.Place(one, 26f);

        // Starting at x 26, sixty frames of running are expected to end at x 29, where a wall
        // stops the hero.
        Level.Play("60 HorizontalPlayer1=1");
        Assert.Equal(MovementState.GroundMovement, Level.State(one));
        Assert.Equal("run", Track(one, 0));
        Assert.Equal(29f, one.transform.position.x, 2);
        // Ten frames of left input turn both the facing stat and the graphics scale to -1; with no
        // input after that, the hero settles back to Idle.
        Level.Play("10 HorizontalPlayer1=-1");
        Assert.Equal(-1f, Stats(one).facingDirection);
        Assert.Equal(-1f, one.graphicks.localScale.x);
        Level.Play("60");
        Assert.Equal(MovementState.Idle, Level.State(one));
    }

    [Fact]
    public void ShortJumpRisesLessThanAHeldOneAndBothLandInIdle()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // The second Peak starts where the first landed, and both calls must end in Idle, so 80
        // frames are enough to land. A jump held 40 frames peaks between 2 and 2.6, and a 2-frame
        // tap must reach less than half of that.
        float held = Peak(one, 40);
        Assert.Equal(MovementState.Idle, Level.State(one));
        float tapped = Peak(one, 2);
        Assert.Equal(MovementState.Idle, Level.State(one));
        Assert.InRange(held, 2f, 2.6f);
        Assert.True(tapped < held / 2f);
    }

    [Fact]
    public void SecondJumpNeedsTheFallAndThereIsNoThird()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // Twenty frames in, the hero is still rising, so a press after the release frame must not
        // restart the jump (velocity.y stays under 9); ten frames later the same press lifts it
        // above 9.
        Level.Play("20 JumpPlayer1");
        Level.Play("");
        Level.Play("JumpPlayer1");
        Assert.True(Stats(one).velocity.y < 9f, "a press while rising is ignored");
        Level.Play("10");
        Level.Play("JumpPlayer1");
        Assert.True(Stats(one).velocity.y > 9f);
        // After the two jumps, a third press, again after a release frame, leaves the hero falling
        // with velocity.y below 0.
        Level.Play("35 JumpPlayer1");
        Level.Play("");
        Level.Play("JumpPlayer1");
        Assert.True(Stats(one).velocity.y < 0f);
    }

    [Fact]
    public void CrouchTogglesOnEachPressAndTurnsWithoutMoving()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // The first press toggles crouch on; twenty frames of left input turn the hero but keep x
        // at 0, and the second press plus one frame return to Idle.
        Level.Play("CrouchPlayer1");
        Level.Play("20 HorizontalPlayer1=-1");
        Assert.Equal(MovementState.Crouching, Level.State(one));
        Assert.Equal(-1f, Stats(one).facingDirection);
        Assert.Equal(0f, one.transform.position.x, 3);
        Level.Play("CrouchPlayer1");
        Level.Play("");
        Assert.Equal(MovementState.Idle, Level.State(one));
    }

    [Fact]
    public void HoldTargetAimsEightWaysInPlaceUntilReleased()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        Level.Play("HoldTargetPlayer1");
        Assert.Equal(MovementState.HoldTarget, Level.State(one));
        // Each frame keeps HoldTargetPlayer1 held while the stick picks one of eight directions:
        // (1, 1) gives NE, (-1, -1) SW and up alone N.
        Level.Play("HoldTargetPlayer1 HorizontalPlayer1=1 VerticalPlayer1=1");
        Assert.Equal(TargetingDirection.NE, Stats(one).taregtingDirection);
        Level.Play("HoldTargetPlayer1 HorizontalPlayer1=-1 VerticalPlayer1=-1");
        Assert.Equal(TargetingDirection.SW, Stats(one).taregtingDirection);
        Level.Play("HoldTargetPlayer1 VerticalPlayer1=1");
        Assert.Equal(TargetingDirection.N, Stats(one).taregtingDirection);
        // With the stick released after the SW input, the test expects W, and x has stayed 0
        // throughout.
        Level.Play("HoldTargetPlayer1");
        Assert.Equal(TargetingDirection.W, Stats(one).taregtingDirection);
        Assert.Equal(0f, one.transform.position.x, 3);
        Level.Play("");
        Assert.Equal(MovementState.Idle, Level.State(one));
    }

    [Fact]
    public void UpgradePickedUpRaisesTheGameResultAndLetsTheDashCharge()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        var dash = one.GetComponent<HorizontalDashState>();
        // gameResult is read before the pick-up, so the check is one more than whatever value it
        // held, not a fixed number.
        int result = QTEComb.gameResult;
        Level.Place(one, 40f);

        // A plain dash from x 40 is invulnerable while it runs and covers 15 to 20 units in 20
        // frames; that distance is kept in plain for the charged comparison.
        Level.Play("DashPlayer1");
        Assert.Equal(MovementState.DashHorizontal, Level.State(one));
        Assert.False(Stats(one).Vulnerable);
        Level.Play("20");
        float plain = one.transform.position.x - 40f;
        Assert.InRange(plain, 15f, 20f);
        Assert.True(Stats(one).Vulnerable);

        // Standing at x 15 for 60 frames picks up the upgrade, which removes it, adds 1 to
        // gameResult and raises the dash to level 2.
        Level.Place(one, 15f);
        Level.Play("60");
        Assert.Empty(Level.Named("PickableUpgrade"));
        Assert.Equal(result + 1, QTEComb.gameResult);
        Assert.Equal(2, dash.level);
        Level.Place(one, 40f);
        Level.Play("2");
        // Holding dash for 70 frames at level 2 charges in place (x still 40 to the nearest unit)
        // with one charge effect; the release then carries the hero more than 10 units past the
        // plain dash.
        Level.Play("70 DashPlayer1");
        Assert.Equal(40f, one.transform.position.x, 0);
        Assert.Single(Level.Named("ChargedDashEffect(Clone)"));
        Level.Play("20");
        Assert.True(one.transform.position.x - 40f > plain + 10f);
    }

    [Fact]
    public void DashDirectionFollowsTheStickAngleAndOnlyOncePerAirtime()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // A stick at (1, 0.5) gives a horizontal dash and (1, 1) a vertical one, so the split lies
        // between those two slopes.
        Level.Play("DashPlayer1 HorizontalPlayer1=1 VerticalPlayer1=0.5");
        Assert.Equal(MovementState.DashHorizontal, Level.State(one));
        Level.Play("60");
        Level.Play("DashPlayer1 HorizontalPlayer1=1 VerticalPlayer1=1");
        Assert.Equal(MovementState.DashVertical, Level.State(one));
        Level.Play("20");
        // The vertical dash lifts the hero past y 10 and ends in AirMovement; one horizontal dash
        // is still allowed in the air, but a press 30 frames later is refused.
        Assert.True(one.transform.position.y > 10f);
        Assert.Equal(MovementState.AirMovement, Level.State(one));
        Level.Play("DashPlayer1");
        Assert.Equal(MovementState.DashHorizontal, Level.State(one));
        Level.Play("30");
        Level.Play("DashPlayer1");
        Assert.Equal(MovementState.AirMovement, Level.State(one));
        Level.Play("120");
        Assert.Equal(MovementState.Idle, Level.State(one));
    }

    [Fact]
    public void DamageCountsOnlyWhileVulnerableAndAnInteruptingHitPushesBack()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // Health starts at 100 here: 20 normal damage leaves 80 and puts "hit" on track 5.
        one.TakeDamage(20f, HitType.Normal);
        Assert.Equal(80f, one.GetStat(HeroStatType.Health));
        Assert.Equal("hit", Track(one, 5));
        Level.Play("DashPlayer1");
        // During the dash the hero is not vulnerable, so the interrupting hit changes neither
        // health nor state.
        one.TakeDamage(20f, HitType.Interupting);
        Assert.Equal(80f, one.GetStat(HeroStatType.Health));
        Assert.Equal(MovementState.DashHorizontal, Level.State(one));
        Level.Play("60");
        float x = one.transform.position.x;
        // Once the hero is vulnerable again, an interrupting hit switches to PushBack; health is
        // still 80 after it and after the normal hit during the push, which carries the hero over
        // 2 units left within 10 frames before 60 more bring it back to Idle.
        one.TakeDamage(20f, HitType.Interupting);
        Assert.Equal(MovementState.PushBack, Level.State(one));
        one.TakeDamage(20f, HitType.Normal);
        Assert.Equal(80f, one.GetStat(HeroStatType.Health));
        Level.Play("10");
        Assert.True(one.transform.position.x < x - 2f);
        Level.Play("60");
        Assert.Equal(MovementState.Idle, Level.State(one));
    }

    [Fact]
    public void InstaKillOrNoHealthLeftEndsInDead()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        HeroController two = Level.Hero("Two");

        one.TakeDamage(0f, HitType.InstaKill);
        // 150 damage against 100 health must leave 0, not -50; after death, the movement and fire
        // input move neither hero and fire no bullet, and "dying" is on track 10.
        two.TakeDamage(150f, HitType.Normal);
        Level.Play("20 HorizontalPlayer1=1 HorizontalPlayer2=1 FirePlayer1");
        Assert.Equal(MovementState.Dead, Level.State(one));
        Assert.Equal(MovementState.Dead, Level.State(two));
        Assert.Equal(0f, two.GetStat(HeroStatType.Health));
        Assert.Equal("dying", Track(one, 10));
        Assert.Equal(0f, one.transform.position.x, 3);
        Assert.Empty(Level.Named("HeroBullet(Clone)"));
    }

    [Fact]
    public void DeathOrAPushBackMissingFromTheStateListsLeavesTheHeroWhereItIs()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        var states = one.GetComponent<HeroStateControler>();
        // With PushBack, Dead and the None action removed from the dictionaries, both an
        // interrupting hit and an insta-kill are expected to leave the hero in Idle.
        states.heroMovementStatesDic.Remove(MovementState.PushBack);
        states.heroMovementStatesDic.Remove(MovementState.Dead);
        states.heroActionStatesDic.Remove(ActionState.None);

        one.TakeDamage(20f, HitType.Interupting);
        Assert.Equal(MovementState.Idle, Level.State(one));
        one.TakeDamage(0f, HitType.InstaKill);
        Level.Play("2");
        Assert.Equal(MovementState.Idle, Level.State(one));
    }

    [Fact]
    public void EnergyRechargesOnItsIntervalUpToItsMaximum()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        Level.Play("60");
        Assert.Equal(60f, one.GetStat(HeroStatType.Energy));
        // A long frame catches up on every interval it spans.
        Time.timeScale = 60f;
        // With timeScale 60, Time.deltaTime is 1/60 × 60 = 1 s, so this single frame spans a whole
        // second and energy goes from 60 to 70.
        Level.Play("");
        // timeScale is static and would otherwise carry over into later frames and tests.
        Time.timeScale = 1f;
        Assert.Equal(70f, one.GetStat(HeroStatType.Energy));
        // Adding 100 on top of 70 and playing on must leave the energy at its maximum of 100.
        one.AddStat(HeroStatType.Energy, 100f);
        Level.Play("60");
        Assert.Equal(100f, one.GetStat(HeroStatType.Energy));
    }

    [Fact]
    public void ShootingFiresAtTheAimedAngleAtTheFireRateAndKeepsTheGunUpAWhile()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        var states = one.GetComponent<HeroStateControler>();

        // Sixty frames of fire with the stick up give 8 to 10 bullets, the last one pointing
        // straight up (its right vector's y is above 0.99).
        Level.Play("60 FirePlayer1 VerticalPlayer1=1");
        GameObject[] bullets = Level.Named("HeroBullet(Clone)");
        Assert.InRange(bullets.Length, 8, 10);
        Vector3 last = bullets[bullets.Length - 1].transform.right;
        Assert.True(last.y > 0.99f);
        Assert.Equal("shoot", Track(one, 3));
        // The Shoot action holds for more than 60 frames after the fire input stops and has ended
        // by 100.
        Level.Play("60");
        Assert.Equal(ActionState.Shoot, states.currentActionState.getActionStateType());
        Level.Play("40");
        Assert.Equal(ActionState.IdleAction, states.currentActionState.getActionStateType());
    }

    [Fact]
    public void PacksStayWhileTheirStatIsFullAndAreTakenWhenNot()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // At full health the health pack at x 9 stays, while the packs at x 6 and x 12 are taken,
        // raising energy to 100, with one pick-up effect each.
        Level.Place(one, 9f);
        Level.Play("2");
        Assert.Single(Level.Named("HealthPack"));
        Level.Place(one, 6f);
        Level.Play("2");
        Level.Place(one, 12f);
        Level.Play("2");
        Assert.Empty(Level.Named("EnergyPack"));
        Assert.Empty(Level.Named("PickablePack"));
        Assert.Equal(100f, one.GetStat(HeroStatType.Energy));
        Assert.Equal(2, Level.Named("PickUpEffect(Clone)").Length);
        // 30 damage brings health to 70; the pack then adds 25, for 95.
        one.TakeDamage(30f, HitType.Normal);
        Level.Place(one, 9f);
        Level.Play("2");
        Assert.Empty(Level.Named("HealthPack"));
        Assert.Equal(95f, one.GetStat(HeroStatType.Health));
    }

    [Fact]
    public void BlinkPlaysOnItsTrackEvery3Point3Seconds()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // 3.3 s is 198 frames at 1/60 s: a blink seen by frame 110, none through frame 300 after
        // the track is cleared, and a new one by frame 315 fit that period.
        Level.Play("110");
        Assert.Equal("blink", Track(one, 77));
        one.skeletonAnimation.state.SetAnimation(77, "none", false);
        Level.Play("190");
        Assert.Equal("none", Track(one, 77));
        Level.Play("15");
        Assert.Equal("blink", Track(one, 77));
    }

    [Fact]
    public void RestartReloadsTheLevel()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        Level.Play("40 HorizontalPlayer1=1");
        // After Restart, Level.Hero finds a new hero at x 0, Hero.All holds two heroes rather than
        // four, and the energy pack is back.
        Level.Play("Restart");
        HeroController again = Level.Hero("One");
        Assert.NotSame(one, again);
        Assert.Equal(2, Hero.All.Count);
        Assert.Equal(0f, again.transform.position.x);
        Assert.Single(Level.Named("EnergyPack"));
        // The old hero's blink stops with it.
        one.skeletonAnimation.state.SetAnimation(77, "none", false);
        // 200 frames are longer than the 198-frame blink period, so a blink still running on the
        // old hero would show here.
        Level.Play("200");
        Assert.Equal("none", Track(one, 77));
    }

    [Fact]
    public void ForcedDanceAndIdleForeverHoldTheHeroOnlyFromTheirListedStates()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        // DanceForever ignores move and jump input for 20 frames, keeping x at 0; IdleForever is
        // accepted from it, but HoldTarget is not accepted from IdleForever.
        one.ForceChangeStateToo(MovementState.DanceForever);
        Level.Play("20 HorizontalPlayer1=1 JumpPlayer1");
        Assert.Equal(MovementState.DanceForever, Level.State(one));
        Assert.Equal(0f, one.transform.position.x, 2);
        one.ForceChangeStateToo(MovementState.IdleForever);
        Assert.Equal(MovementState.IdleForever, Level.State(one));
        one.ForceChangeStateToo(MovementState.HoldTarget);
        Level.Play("20");
        Assert.Equal(MovementState.IdleForever, Level.State(one));
    }

    [Fact]
    public void HeroTwoMovesOnlyOnItsOwnInput()
    {
        Level.Load();
        HeroController two = Level.Hero("Two");

        // Player 1 input leaves hero two at x -5 and in Idle; its own left input carries it past x
        // -8 within 20 frames.
        Level.Play("20 HorizontalPlayer1=1 JumpPlayer1");
        Assert.Equal(-5f, two.transform.position.x, 3);
        Assert.Equal(MovementState.Idle, Level.State(two));
        Level.Play("20 HorizontalPlayer2=-1");
        Assert.True(two.transform.position.x < -8f);
    }
}
