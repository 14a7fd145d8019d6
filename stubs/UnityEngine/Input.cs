// Stand-in for Unity's UnityEngine.Input (the engine is not among the sources): the pointer position in
// screen pixels, set by the host.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }
}
