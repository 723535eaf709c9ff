// The start: plays Unity's part. It builds the demo level under the stand-in engine, then reads
// one line of input a frame from standard input, steps the frames and prints what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalleren;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Register must come before Load. Each input line then sets the held input once and runs its
    /// frames; after that the heroes are reported, followed by either the new scene name or the
    /// objects that came and went.
    /// </summary>
    public static void Main()
    {
        DemoLevel.Register();
        DemoLevel.Load();
        string scene = SceneManager.GetActiveScene().name;
        Console.WriteLine("scene " + scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var appeared = new List<string>();
            var gone = new List<string>();
            // A count of 0 or less runs no frames, but Report still prints.
            for (int frame = Hold(line); frame > 0; frame--)
            {
                // Only root objects are compared, so children such as graphics or a range trigger
                // never show. A root that appears and is destroyed within one line's frames lands
                // in both lists.
                List<GameObject> before = Roots();
                Engine.Step();
                List<GameObject> after = Roots();
                appeared.AddRange(after.Except(before).Select(o => o.name));
                gone.AddRange(before.Except(after).Select(o => o.name));
            }
            Report();
            // After a scene change the lists span two scenes, so only the new name is printed.
            if (SceneManager.GetActiveScene().name != scene)
            {
                scene = SceneManager.GetActiveScene().name;
                Console.WriteLine("scene " + scene);
            }
            else
            {
                Names("appeared", appeared);
                Names("gone", gone);
            }
        }
    }

    /// <summary>
    /// Holds one line of input and returns for how many frames: an optional count, then the
    /// buttons or keys held, and axes as name=value.
    /// </summary>
    public static int Hold(string line)
    {
        // For "30 fire h=-1" this holds fire and sets axis h to -1, then returns 30. An empty line
        // holds nothing for 1 frame.
        var words = new List<string>(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        int frames = 1;
        if (words.Count > 0 && int.TryParse(words[0], out frames))
        {
            words.RemoveAt(0);
        }
        else
        {
            // A failed TryParse leaves frames at 0, so it is reset here.
            frames = 1;
        }
        var buttons = new List<string>();
        var axes = new Dictionary<string, float>();
        foreach (string word in words)
        {
            string[] parts = word.Split('=');
            // Only a word with exactly one '=' is an axis; "a=b=c" counts as a button.
            if (parts.Length == 2)
            {
                // Invariant culture makes "0.5" parse with a dot in any locale.
                axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
            }
            else
            {
                buttons.Add(word);
            }
        }
        Input.Hold(buttons, axes);
        return frames;
    }

    static List<GameObject> Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.transform.parent == null).ToList();
    }

    static void Report()
    {
        // Heroes whose movement state is still null are skipped.
        foreach (Hero hero in Hero.All)
        {
            var states = hero.GetComponent<HeroStateControler>();
            if (states.currentMovementState != null)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} Health {4} Energy {5} facing {6}",
                    hero.heroName, (Vector2)hero.transform.position, states.currentMovementState.getMovementStateType(),
                    states.currentActionState.getActionStateType(), hero.GetStat(HeroStatType.Health),
                    hero.GetStat(HeroStatType.Energy), hero.GetComponent<HeroStats>().facingDirection));
            }
        }
        foreach (Player player in UnityEngine.Object.FindObjectsOfType<Player>())
        {
            // Shows the animation on track 0, or nothing when that track is empty.
            Spine.TrackEntry track = player.skeletonAnimation.state.GetCurrent(0);
            Console.WriteLine("Player " + (Vector2)player.transform.position + " " + (track == null ? "" : track.Animation.Name));
        }
    }

    static void Names(string what, List<string> names)
    {
        if (names.Count > 0)
        {
            // Repeats collapse into one entry with a count, in first-seen order: HeroBullet,
            // HeroBullet, Explosion prints "HeroBullet x2, Explosion".
            Console.WriteLine(what + ": " + string.Join(", ", names.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
        }
    }
}
