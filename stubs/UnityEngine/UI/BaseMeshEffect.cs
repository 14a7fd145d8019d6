// Stand-in for Unity's UnityEngine.UI.BaseMeshEffect and UnityEngine.UI.VertexHelper (the engine is not among
// the sources): a component that changes the mesh of the Graphic on its object whenever it is rebuilt.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : MonoBehaviour
    {
        protected Graphic graphic => GetComponent<Graphic>();

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        internal readonly List<UIVertex> vertices = new List<UIVertex>();

        public int currentVertCount => vertices.Count;

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = vertices[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            vertices[i] = vertex;
        }

        /// <summary>
        /// Adds the rect's corners: top-left, top-right, bottom-right, bottom-left.
        /// </summary>
        internal void AddQuad(Rect r, Color32 color)
        {
            vertices.Add(new UIVertex { position = new Vector3(r.xMin, r.yMax), color = color });
            vertices.Add(new UIVertex { position = new Vector3(r.xMax, r.yMax), color = color });
            vertices.Add(new UIVertex { position = new Vector3(r.xMax, r.yMin), color = color });
            vertices.Add(new UIVertex { position = new Vector3(r.xMin, r.yMin), color = color });
        }
    }
}
