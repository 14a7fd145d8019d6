// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (the engine is not among the sources): what
// the host tells a handler about a press, release, click or drag, in screen pixels.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }

        /// <summary>
        /// The movement since the last drag event.
        /// </summary>
        public Vector2 delta { get; set; }
    }
}
