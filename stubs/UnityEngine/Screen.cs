// Stand-in for Unity's UnityEngine.Screen (the engine is not among the sources): the screen size in pixels,
// set by the host (portrait 1080 x 1920 unless it says otherwise).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
