/*
 * Plays the loaded level through Level.Play input scripts and checks what the hero's actions leave
 * behind: the current action state, spawned clones, animation tracks, the door and lift, the
 * broken wall and the lock-on target. Each test calls Level.Load before anything else, gets hero
 * one through Level.Hero, and moves it with Level.Place to the x it needs.
 */
using Jalleren;
using UnityEngine;
using Xunit;

public class ActionStateTests
{
    [Fact]
    public void ThrownGrenadeExplodesAndBreaksTheDestructibleWall()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        Level.Place(one, 33f);

        // One press is enough for the checks that follow it: the GrenadeThrow state, a single
        // grenade clone and "throw" on track 3.
        Level.Play("GrenadePlayer1");
        Assert.Equal(ActionState.GrenadeThrow, one.GetComponent<HeroStateControler>().currentActionState.getActionStateType());
        Assert.Single(Level.Named("Grenade(Clone)"));
        Assert.Equal("throw", one.skeletonAnimation.state.GetCurrent(3).Animation.Name);
        // After the next 60 frames the grenade is gone, the wall with it, and the action is back
        // to IdleAction.
        Level.Play("60");
        Assert.Empty(Level.Named("Grenade(Clone)"));
        Assert.Null(Level.Find<DestructibleWall>());
        Assert.Equal(ActionState.IdleAction, one.GetComponent<HeroStateControler>().currentActionState.getActionStateType());
    }

    [Fact]
    public void InteractingBesideTheSwitchesOpensTheDoorAndRunsTheLift()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        var door = Level.Find<DoorController>();
        var lift = Level.Find<PlatformController>();

        // A press from the hero's starting place must leave the door shut; only the presses at x
        // 46 and x 56 reach the door and the lift.
        Level.Play("InteractPlayer1");
        Assert.True(door.Closed);
        Level.Place(one, 46f);
        // Play("2") comes between each Place and the press, so that Physics2D.Simulate, which
        // sends OnTriggerEnter2D from its contact pass, can first see the hero at the new place.
        Level.Play("2");
        Level.Play("InteractPlayer1");
        Assert.False(door.Closed);
        Assert.True(door.anim.IsPlaying("Door Open"));
        Level.Place(one, 56f);
        Level.Play("2");
        Level.Play("InteractPlayer1");
        Assert.True(lift.turnedOn);
        Level.Play("30");
        Assert.True(lift.transform.position.y > 5f);
    }

    [Fact]
    public void LockedAimTurnsTheGunToTheTargetAndTheNextButtonMovesTheLock()
    {
        Level.Load();
        HeroController one = Level.Hero("One");
        Level.Place(one, 33f);
        Level.Play("2");
        var marker = one.GetComponentInChildren<TargetMarker>();
        Transform bone = one.GetComponent<ShootingState>().aimPivotBone.transform;

        Level.Play("LockTargetPlayer1");
        Assert.IsType<DestructibleBox>(marker.LocTarget);
        Level.Play("8 LockTargetPlayer1 FirePlayer1");
        // The box is left of and below the gun.
        Assert.Equal(-1f, one.GetComponent<HeroStats>().facingDirection);
        // bone.localRotation * Vector3.right is the bone's x axis in its parent's space, so a
        // negative y means the gun points down.
        Assert.True((bone.localRotation * Vector3.right).y < -0.1f);
        // LockNextTargetPlayer1 moves the same marker from the box to the wall; aiming at the wall
        // then turns the hero right and the gun up.
        Level.Play("LockTargetPlayer1 LockNextTargetPlayer1 FirePlayer1");
        Assert.IsType<DestructibleWall>(marker.LocTarget);
        Level.Play("8 LockTargetPlayer1 FirePlayer1");
        Assert.Equal(1f, one.GetComponent<HeroStats>().facingDirection);
        Assert.True((bone.localRotation * Vector3.right).y > 0.1f);
        Level.Play("FirePlayer1");
        Assert.Null(marker.LocTarget);
    }

    [Fact]
    public void JumpSpawnsTheGroundEffectAndAnAirJumpTheAirEffect()
    {
        Level.Load();
        HeroController one = Level.Hero("One");

        Level.Play("JumpPlayer1 HorizontalPlayer1=-1");
        GameObject dust = Level.Named("GroundJumpEffect(Clone)")[0];
        Assert.Equal(0f, dust.transform.position.y, 3);
        Assert.Equal(-1f, dust.transform.localScale.x);
        // No air effect appears while jump stays held; the empty frame in between lets the next
        // press make the air jump and its single effect.
        Level.Play("35 JumpPlayer1");
        Assert.Empty(Level.Named("AirJumpEffect(Clone)"));
        Level.Play("");
        Level.Play("JumpPlayer1");
        Assert.Single(Level.Named("AirJumpEffect(Clone)"));
    }
}
