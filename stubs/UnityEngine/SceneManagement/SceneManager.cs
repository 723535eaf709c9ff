// Stand-in for Unity's SceneManager: a scene is a builder that the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        static string activeScene = string.Empty;

        static string sceneToLoad;

        // Stub-only: the builder makes the scene's objects.
        public static void RegisterScene(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
        }

        /// <summary>
        /// Loads at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        internal static void LoadPending()
        {
            if (sceneToLoad != null)
            {
                Action builder = builders[sceneToLoad];
                activeScene = sceneToLoad;
                sceneToLoad = null;
                Engine.Unload();
                builder();
            }
        }
    }
}
