// Stand-in for Unity's UnityEngine.RectTransform (the engine is not among the sources): a Transform with a
// size. There are no anchors: anchoredPosition is the local position's x and y, and the rect, of size
// sizeDelta, is centred on it.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
    }
}
