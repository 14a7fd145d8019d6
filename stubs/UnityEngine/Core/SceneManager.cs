// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (the engine is not among the
// sources): the scene files are not among the sources, so the host registers a builder for each
// scene name; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static string pending;

        public static void Register(string sceneName, Action build) => Builders[sceneName] = build;

        public static void LoadScene(string sceneName)
        {
            if (!Builders.ContainsKey(sceneName))
            {
                throw new ArgumentException("No scene registered under " + sceneName);
            }
            pending = sceneName;
        }

        /// <summary>Destroys every root not kept through loads, then builds the scene.</summary>
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            var name = pending;
            pending = null;
            foreach (var root in Player.SceneRoots)
            {
                Player.DestroyNow(root);
            }
            Builders[name]();
        }
    }
}
