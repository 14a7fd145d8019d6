// Stand-in for Unity's UnityEngine.Time (the engine is not among the sources): each frame of the
// player lasts 1/60 s and advances time by it.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }
}
