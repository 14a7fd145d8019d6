// Stand-in for Unity's UnityEngine.UI.ScrollRect, horizontal scrolling only (the engine is not among the
// sources): the content is stretched over the viewport, so content.sizeDelta.x is how far it scrolls;
// horizontalNormalizedPosition = -content.anchoredPosition.x / content.sizeDelta.x. Setting it or dragging
// moves the content and raises onValueChanged with (horizontalNormalizedPosition, 0).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;

        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        public float horizontalNormalizedPosition
        {
            get => content.sizeDelta.x == 0f ? 0f : -content.anchoredPosition.x / content.sizeDelta.x;
            set => MoveContentTo(-value * content.sizeDelta.x);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Moves the content by the drag's horizontal delta.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            MoveContentTo(content.anchoredPosition.x + eventData.delta.x);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        private void MoveContentTo(float x)
        {
            content.anchoredPosition = new Vector2(x, content.anchoredPosition.y);
            onValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, 0f));
        }
    }
}
