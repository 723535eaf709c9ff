// Stand-in for Unity's Time: a fixed frame time scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        const float frameTime = 1f / 60f;

        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return frameTime * timeScale; }
        }

        public static float time { get; private set; }

        internal static void Advance()
        {
            time += deltaTime;
        }
    }
}
