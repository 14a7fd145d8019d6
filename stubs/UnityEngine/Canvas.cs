// Stand-in for Unity's UnityEngine.Canvas and UnityEngine.CanvasGroup (the engine is not among the sources):
// nothing is drawn; they hold the values the scripts read and tween.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>
        /// Screen pixels per canvas unit (the host sets it as a canvas scaler would).
        /// </summary>
        public float scaleFactor = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
