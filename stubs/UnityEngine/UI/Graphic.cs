// Stand-in for Unity's UnityEngine.UI.Graphic (the engine is not among the sources): a coloured UI element
// on a RectTransform. There is no canvas renderer: SetVerticesDirty (also run when the colour changes) builds
// the mesh at once, a quad over the rect or the subclass's own, hands it to each enabled BaseMeshEffect on
// the object and keeps the result in vertices.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private static Material defaultMaterial;

        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;

        public Color color
        {
            get => m_Color;
            set
            {
                m_Color = value;
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// The material set, or else the default UI material that every graphic shares.
        /// </summary>
        public Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial ??= new Material("Default UI Material");
            set => m_Material = value;
        }

        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>
        /// The mesh last built by SetVerticesDirty, after the mesh effects.
        /// </summary>
        public UIVertex[] vertices { get; private set; } = new UIVertex[0];

        public void SetVerticesDirty()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (var effect in GetComponents<BaseMeshEffect>())
            {
                if (effect.enabled)
                {
                    effect.ModifyMesh(vh);
                }
            }
            vertices = vh.vertices.ToArray();
        }

        /// <summary>
        /// The rect of the RectTransform (empty without one).
        /// </summary>
        protected Rect MeshRect => rectTransform != null ? rectTransform.rect : new Rect();

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.AddQuad(MeshRect, color);
        }
    }
}
