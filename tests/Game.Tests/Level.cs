using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The stand-in engine is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the demo level as the example does, and holds input for some frames.
/// </summary>
static class Level
{
    static Level()
    {
        DemoLevel.Register();
        SceneManager.RegisterScene("Empty", delegate { });
    }

    // Loads the level and by default lets the heroes land.
    public static void Load(int frames = 3)
    {
        DemoLevel.Load();
        Play(frames.ToString());
    }

    public static void Empty()
    {
        SceneManager.LoadScene("Empty");
        Engine.Step();
    }

    // One line of the example's input: an optional frame count, then buttons held and axes.
    public static void Play(string line)
    {
        for (int frame = Program.Hold(line); frame > 0; frame--)
        {
            Engine.Step();
        }
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    public static GameObject[] Named(string name)
    {
        return Object.FindObjectsOfType<GameObject>().Where(o => o.name == name).ToArray();
    }

    public static HeroController Hero(string heroName)
    {
        return (HeroController)global::Hero.All.Find(h => h.heroName == heroName);
    }

    public static Jalleren.MovementState State(HeroController hero)
    {
        return hero.GetComponent<Jalleren.HeroStateControler>().currentMovementState.getMovementStateType();
    }

    public static void Place(Component thing, float x, float y = 0f)
    {
        thing.transform.position = new Vector3(x, y);
    }
}
