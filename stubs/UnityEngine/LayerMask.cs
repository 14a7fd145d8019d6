// Stand-in for Unity's UnityEngine.LayerMask (the engine is not among the sources): a bit per layer,
// interchangeable with int.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
