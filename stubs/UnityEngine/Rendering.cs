// Stand-in for Unity's UnityEngine.Sprite, Material, MaterialPropertyBlock, Renderer, MeshRenderer,
// SpriteRenderer and TrailRenderer (the engine is not among the sources). Nothing is drawn: sprites and
// materials are names, and materials keep the properties set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// A copy with the same name and properties.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        /// <summary>
        /// The "_Color" property.
        /// </summary>
        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetFloat(string name, float value) => floats[name] = value;

        /// <summary>
        /// The value set, or 0.
        /// </summary>
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0f;

        public void SetColor(string name, Color value) => colors[name] = value;

        /// <summary>
        /// The colour set, or white.
        /// </summary>
        public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : Color.white;
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;

        /// <summary>
        /// The colour set, or clear.
        /// </summary>
        public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : Color.clear;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public int sortingOrder;

        /// <summary>
        /// Would override the material's properties when drawing; nothing is drawn.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Would drop the trail drawn so far; nothing is drawn.
        /// </summary>
        public void Clear()
        {
        }
    }
}
