// Stand-in for Unity's UnityEngine.UI.Image (the engine is not among the sources): a Graphic showing a sprite
// (a name; nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
