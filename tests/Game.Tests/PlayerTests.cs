/*
 * Drives the player through the demo level with input lines in the example's format, each held for
 * its frame count by Level.Play, then checks the body animation and the position. Every test but
 * the state-controller one loads a fresh level first, so the heroes have landed before any input.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Track 0 carries the body animation; the shooting test reads track 1 instead.
    /// </summary>
    static string Body(Player player)
    {
        return player.skeletonAnimation.state.GetCurrent(0).Animation.Name;
    }

    [Fact]
    public void RunsJumpsAndLands()
    {
        Level.Load();
        var player = Level.Find<Player>();

        Level.Play("20 Horizontal=1");
        Assert.Equal("run", Body(player));
        Assert.True(player.transform.position.x > 5f);
        Level.Play("Jump");
        Level.Play("10 Jump");
        Assert.Equal("jumpEx", Body(player));
        Assert.True(player.transform.position.y > -28f);
        Level.Play("60");
        Assert.Equal("idle", Body(player));
        // -30 is the ground height the player lands on, checked to three decimals.
        Assert.Equal(-30f, player.transform.position.y, 3);
    }

    [Fact]
    public void SlidesDownAWallFacingAwayAndJumpsOffIt()
    {
        Level.Load();
        var player = Level.Find<Player>();
        Level.Place(player, 17f, -30f);

        Level.Play("Jump Horizontal=1");
        Level.Play("40 Jump Horizontal=1");
        Assert.Equal("sliding", Body(player));
        // A localScale.x of -1 is the player facing away from the wall while it slides.
        Assert.Equal(-1f, player.graphicks.localScale.x);
        Assert.Equal(19f, player.transform.position.x, 2);
        // An empty line releases every input before the wall jump; y is kept to prove that the
        // jump rises.
        Level.Play("");
        float y = player.transform.position.y;
        Level.Play("Jump");
        Level.Play("10");
        Assert.True(player.transform.position.x < 18.5f);
        Assert.True(player.transform.position.y > y);
    }

    [Fact]
    public void StateControlerResetsToIdleAgain()
    {
        // Built directly, with no level loaded.
        var states = new Jalleren.PlayerStateControler();
        states.changeMovementSate(Jalleren.MovementState.Run);

        states.reset();
        Assert.Equal(Jalleren.MovementState.Idle, states.getCurrentMoveState());
    }

    [Fact]
    public void Fire1ShootsInTheAimedDirection()
    {
        Level.Load();

        Level.Play("15 Vertical=1");
        Level.Play("Fire1 Vertical=1");
        GameObject bullet = Assert.Single(Level.Named("PlayerBullet(Clone)"));
        // transform.right is the flight direction, so a y above 0.99 means nearly straight up.
        Assert.True(bullet.transform.right.y > 0.99f);
        Assert.Equal("shoot", Level.Find<Player>().skeletonAnimation.state.GetCurrent(1).Animation.Name);
    }

    [Fact]
    public void CrouchAndTheDashesBlockMovingAndWaitForTheirCoolDowns()
    {
        Level.Load();
        var player = Level.Find<Player>();

        Level.Play("10 Crouch Horizontal=1");
        Assert.Equal("Crouch", Body(player));
        // Crouching keeps x at 0 although right is held.
        Assert.Equal(0f, player.transform.position.x, 3);
        Level.Play("2");
        Level.Play("DashVertical");
        // A vertical dash straight out of the crouch leaves the player on the ground.
        Assert.Equal(-30f, player.transform.position.y, 3);
        Level.Play("DashHorizontal");
        Level.Play("20");
        Assert.True(player.transform.position.x > 10f);
        float x = player.transform.position.x;
        // A second horizontal dash inside the cool-down moves it less than one unit; the 60 idle
        // frames after it let the vertical dash fire again.
        Level.Play("DashHorizontal");
        Level.Play("20");
        Assert.True(player.transform.position.x < x + 1f);
        Level.Play("60");
        Level.Play("DashVertical");
        Assert.Equal("DashVertical", Body(player));
        Level.Play("20");
        Assert.True(player.transform.position.y > -25f);
    }
}
