/*
 * A popup that starts scrolling its content one second after opening and again after each touch is
 * released, and stops while the scroll view is pressed. The coroutine and tween are kept in
 * fields, so a restart can first stop the pending delay and kill the running scroll.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class InfoPopup : GenericPopup
{
	[SerializeField] private float autoScrollSpeed;
	[SerializeField] private AnimationCurve scrollCurve;
	
	[SerializeField] private RectTransform content;
	[SerializeField] private ScrollRectExtended scrollRect;

	private Tween autoScrollTween;
	private IEnumerator autoScroll;
	
	public override void Activate(object data)
	{
		base.Activate(data);
		
		scrollRect.onPointerDown.AddListener(OnPointerDown);
		scrollRect.onPointerUp.AddListener(OnPointerUp);
		
		StartCoroutineScroll();
	}

	private void StartCoroutineScroll()
	{
		if (autoScroll != null)
			Game.CoroutineProvider.StopCoroutine(autoScroll);
		autoScroll = StartAutoScroll();
		Game.CoroutineProvider.StartCoroutine(autoScroll);
	}
	
	private IEnumerator StartAutoScroll()
	{
		yield return new WaitForSeconds(1f);
		
		autoScrollTween.Kill();
		
		// The tween is speed-based, so autoScrollSpeed is units per second; it moves the content's
		// y from its current position to its full height.
		autoScrollTween = DOTween.To(x => { content.anchoredPosition = new Vector2(0, x); }, content.anchoredPosition.y, content.sizeDelta.y, autoScrollSpeed)
			.SetEase(scrollCurve)
			.SetSpeedBased();
	}
	
	private void OnPointerDown()
	{
		// A touch stops auto-scroll, or its pending start, so it does not fight the drag.
		Game.CoroutineProvider.StopCoroutine(autoScroll);
		autoScrollTween.Kill();
	}
	
	private void OnPointerUp()
	{
		StartCoroutineScroll();
	}
}
