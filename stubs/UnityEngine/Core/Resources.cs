// Stand-in for Unity's UnityEngine.Resources (the engine is not among the sources): the assets are
// not among the sources, so the host registers each under its path; a clip that nothing registered
// is a blank clip named after the path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var asset) && asset is T found)
            {
                return found;
            }
            return typeof(T) == typeof(AudioClip) ? (T)(Object)new AudioClip(path) : null;
        }
    }
}
