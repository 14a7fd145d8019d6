// Stand-in for Unity's UnityEngine.UI.Text (the engine is not among the sources): a Graphic showing a string.
// Setting the text rebuilds the mesh: four vertices a character, in the order top-left, top-right,
// bottom-right, bottom-left, the characters side by side in equal cells across the rect.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value ?? "";
                SetVerticesDirty();
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = MeshRect;
            float cell = m_Text.Length == 0 ? 0f : r.width / m_Text.Length;
            for (int i = 0; i < m_Text.Length; i++)
            {
                vh.AddQuad(new Rect(r.x + cell * i, r.y, cell, r.height), color);
            }
        }
    }
}
