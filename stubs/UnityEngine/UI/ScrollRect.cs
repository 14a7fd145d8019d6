// Stand-in for Unity's UnityEngine.UI.ScrollRect, horizontal scrolling only (the engine is not among the
// sources): the view is this object's rect, and the content scrolls by its width less the view's;
// horizontalNormalizedPosition = -content.anchoredPosition.x / that range. Setting it or dragging moves
// the content and raises onValueChanged with (horizontalNormalizedPosition, 0).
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
            get => ScrollRange <= 0f ? 0f : -content.anchoredPosition.x / ScrollRange;
            set => MoveContentTo(-value * ScrollRange);
        }

        private float ScrollRange => content.sizeDelta.x - GetComponent<RectTransform>().sizeDelta.x;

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
