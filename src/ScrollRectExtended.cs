/*
 * A ScrollRect that also raises UnityEvents for pointer down and up on itself, alongside its
 * normal scrolling, and discards the event data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectExtended : ScrollRect , IPointerUpHandler, IPointerDownHandler
{
	public UnityEvent onPointerUp;
	public UnityEvent onPointerDown;
	
	public void OnPointerUp(PointerEventData eventData)
	{
		onPointerUp.Invoke();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		onPointerDown.Invoke();
	}
}
