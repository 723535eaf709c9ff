/*
 * Drives Controller2D.Move directly against box solids, with no level loaded for the movement
 * tests, and checks where the mover stops and which collisions flags it sets; the last test steps
 * a dash state's cool-down by hand. Mover builds a box with a controller at the origin and Solid
 * builds a sized box on one layer, so each test chooses which layers the mask and ignoredLayers
 * name.
 */
using Jalleren;
using UnityEngine;
using Xunit;

public class Controller2DTests
{
    static Controller2D Mover(int mask)
    {
        var mover = new GameObject("Mover");
        mover.AddComponent<BoxCollider2D>();
        var controller = mover.AddComponent<Controller2D>();
        controller.collisionMask = mask;
        Engine.Step();
        return controller;
    }

    static void Solid(float x, float y, float width, float height, int layer)
    {
        var solid = new GameObject("Solid") { layer = layer };
        solid.transform.position = new Vector3(x, y);
        solid.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    [Fact]
    public void MoveStopsAtEachSideOfARoomAndReportsIt()
    {
        Level.Empty();
        // The floor's top is at -0.5, the ceiling's bottom at 3.5 and the side faces at ±2.5; the
        // expected stops of 0, 3 and ±2 keep the mover's centre half a unit from each face.
        Solid(0f, -1f, 10f, 1f, 8);
        Solid(0f, 4f, 10f, 1f, 8);
        Solid(-3f, 1.5f, 1f, 10f, 8);
        Solid(3f, 1.5f, 1f, 10f, 8);
        Controller2D controller = Mover(1 << 8);

        controller.Move(new Vector3(0f, -600f));
        Assert.True(controller.collisions.below);
        Assert.Equal(0f, controller.transform.position.y, 3);
        controller.Move(new Vector3(0f, 600f));
        Assert.True(controller.collisions.above && !controller.collisions.below);
        Assert.Equal(3f, controller.transform.position.y, 3);
        controller.Move(new Vector3(600f, 0f));
        Assert.True(controller.collisions.right);
        Assert.Equal(2f, controller.transform.position.x, 3);
        // velocityOld keeps the requested 600 even though the move was cut short at the wall.
        Assert.Equal(600f, controller.collisions.velocityOld.x);
        // Still against the wall, a move with no speed keeps reporting it.
        controller.Move(Vector3.zero);
        Assert.True(controller.collisions.right);
        controller.Move(new Vector3(-600f, 0f));
        Assert.True(controller.collisions.left && !controller.collisions.right);
        Assert.Equal(-2f, controller.transform.position.x, 3);
    }

    [Fact]
    public void IgnoredLayersPassOnlyWhileIgnorSomeLayersIsSet()
    {
        Level.Empty();
        // The solid's left face is at 1.5, so the blocked stop is x 1; once the layer is ignored,
        // the same move of 60 from x 1 is expected to end at x 2.
        Solid(2f, 0f, 1f, 4f, 10);
        Controller2D controller = Mover((1 << 8) | (1 << 10));
        // Layer 10 is both in the mask and in ignoredLayers, and the test expects it to block
        // until ignorSomeLayers is set.
        controller.ignoredLayers = 1 << 10;

        controller.Move(new Vector3(60f, 0f));
        Assert.True(controller.collisions.right);
        Assert.Equal(1f, controller.transform.position.x, 3);
        controller.ignorSomeLayers = true;
        controller.Move(new Vector3(60f, 0f));
        Assert.False(controller.collisions.right);
        Assert.Equal(2f, controller.transform.position.x, 3);
    }

    [Fact]
    public void LeftStateIsUnavailableUntilItsCoolDownRunsOutWhileInactive()
    {
        Level.Load();
        var dash = Level.Hero("One").GetComponent<VerticalDashState>();

        // LeaveState starts the cool-down; time passed while active does not count, and the switch
        // to available after 0.6 s but not 0.3 s of inactive time bounds the cool-down between
        // them.
        dash.LeaveState();
        Assert.False(dash.IsAvailble());
        dash.active = true;
        dash.StateUpdateInactive(1f);
        Assert.False(dash.IsAvailble());
        dash.active = false;
        dash.StateUpdateInactive(0.3f);
        Assert.False(dash.IsAvailble());
        dash.StateUpdateInactive(0.3f);
        Assert.True(dash.IsAvailble());
    }
}
