// Stand-in for Unity's UnityEngine.UIVertex (the engine is not among the sources): one vertex of a UI mesh.
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
