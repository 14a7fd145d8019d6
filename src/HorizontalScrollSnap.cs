/*
 * Snaps a horizontal ScrollRect so the content child nearest the viewport centre moves to the
 * centre. Start collects the children, caches the content width and snaps at once. A drag kills
 * any running snap tween. Ending a drag waits delay seconds on the Common timer layer, then tweens
 * over time with ease.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class HorizontalScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	private ScrollRect scrollRect;
	private Tweener tweener;
	private List<RectTransform> items;
	public float time = 1f;
	public float delay = 0.3f;
	public Ease ease = Ease.OutExpo;
	/// <summary>
	/// Read once in Start, so later changes to the content width are not seen.
	/// </summary>
	private float contentSize;

	void Start()
	{
		scrollRect = GetComponent<ScrollRect>();
		items = new List<RectTransform>();
		foreach (var item in scrollRect.content.Childs(false, false))
		{
			items.Add(item);
		}

		contentSize = scrollRect.content.sizeDelta.x;
		BeginScrollToItem(true);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		// Stops a snap in progress so it does not fight the drag.
		if (tweener != null && tweener.IsActive())
		{
			tweener.Kill();
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		Game.TimerManager.Start(delay, () =>
		{
			BeginScrollToItem(false);
		}, TimeScaleLayer.Common);
	}

	void BeginScrollToItem(bool isInstant)
	{
		var halfViewportWidth = GetComponent<RectTransform>().sizeDelta.x / 2;
		var normScrollPos = scrollRect.horizontalNormalizedPosition;
		// Viewport centre in content units; the normalized range is the content less the viewport.
		// For example, contentSize 2000, normalized position 0.25 and half width 300 give 650.
		var currentScrollPos = (contentSize - 2 * halfViewportWidth) * normScrollPos + halfViewportWidth;
		var nearestElement = 0;
		var minDistanceToScrollPos = float.MaxValue;
		for (int i = 0; i < items.Count; i++)
		{
			var distanceToElement = Mathf.Abs(items[i].anchoredPosition.x - currentScrollPos);
			// Strict greater-than lets a tie go to the later item.
			if (distanceToElement > minDistanceToScrollPos)
			{
				continue;
			}

			minDistanceToScrollPos = distanceToElement;
			nearestElement = i;
		}

		// This inverts the mapping above: item x 650, half width 300 and contentSize 2000 give
		// 350/1400 = 0.25. Clamping keeps end items that can't be centred at 0 or 1.
		var elementNormPos = (items[nearestElement].anchoredPosition.x - halfViewportWidth) / (contentSize - 2 * halfViewportWidth);
		elementNormPos = Mathf.Clamp01(elementNormPos);
		// A zero duration is used for the first snap from Start.
		tweener = DOTween.To(() => scrollRect.horizontalNormalizedPosition,
			(float v) => scrollRect.horizontalNormalizedPosition = v,
			elementNormPos, isInstant ? 0f : time).SetEase(ease);
	}
}
