/*
 * Runs Program.Main with demo.txt as console input and the output captured, then looks for the
 * expected lines in what it printed.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void DemoInputWalksJumpsAndShootsHeroOne()
    {
        // The console streams are restored in finally, so a throw from Main cannot leave later
        // tests redirected.
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        var printed = new StringWriter();
        Console.SetIn(new StreamReader(Path.Combine(AppContext.BaseDirectory, "demo.txt")));
        Console.SetOut(printed);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetIn(input);
            Console.SetOut(output);
        }

        string text = printed.ToString();
        Assert.Contains("scene Demo", text);
        Assert.Matches(@"One \([\d.]+, [\d.]+\) GroundMovement IdleAction Health 100", text);
        Assert.Contains("Change state From GroundMovement to AirMovement", text);
        Assert.Contains("appeared: GroundJumpEffect(Clone)", text);
        Assert.Contains("Idle Shoot", text);
        Assert.Contains("appeared: HeroBullet(Clone)", text);
        // The Player line must show y as -30.00, the ground height, while the run animation plays.
        Assert.Matches(@"Player \([\d.]+, -30.00\) run", text);
    }
}
