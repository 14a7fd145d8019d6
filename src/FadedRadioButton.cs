using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A page dot of a horizontal scroll view: opaque while its item stands at the centre of the view,
/// fading to minAlpha as the item moves one view width away.
/// </summary>
public class FadedRadioButton : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private float minAlpha = 0.3f;

    private ScrollRect scrollRect;
    private RectTransform item;

    public void Init(ScrollRect scrollRect, RectTransform item)
    {
        this.scrollRect = scrollRect;
        this.item = item;
        UpdateFadeValue();
    }

    public void UpdateFadeValue()
    {
        var viewWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
        // The view's centre in content units, as HorizontalScrollSnap measures it.
        var viewCentre = (scrollRect.content.sizeDelta.x - viewWidth) * scrollRect.horizontalNormalizedPosition + viewWidth / 2;
        var distance = Mathf.Abs(item.anchoredPosition.x - viewCentre);
        canvasGroup.alpha = 1f - (1f - minAlpha) * Mathf.Clamp01(distance / viewWidth);
    }
}
