/*
 * Relays the event system's begin-drag and end-drag callbacks on this object to UnityEvents
 * assigned in the inspector, discarding the pointer data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class InputHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	public UnityEvent onBeginDrag;
	public UnityEvent onEndDrag;
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		onBeginDrag.Invoke();
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		onEndDrag.Invoke();
	}
}
