using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
///     Simple input of clicks, touches and drags on the UI panel.
/// </summary>
public class InputHandler : ExtendedBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, 
    IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    /// <summary>
    /// Each signal carries the screen position in pixels, with the Vector2 widened to z = 0, so
    /// (120, 340) arrives as (120, 340, 0).
    /// </summary>
    public Signal<Vector3> OnClickSignal = new Signal<Vector3>();
    public Signal<Vector3> OnDownSignal = new Signal<Vector3>();
    public Signal<Vector3> OnUpSignal = new Signal<Vector3>();
    public Signal<Vector3> OnBeginDragSignal = new Signal<Vector3>();
    public Signal<Vector3> OnDragSignal = new Signal<Vector3>();
    public Signal<Vector3> OnEndDragSignal = new Signal<Vector3>();

    /// <summary>
    /// Start tracking touch on UI panel.
    /// </summary>
    /// <param name="eventData">Event data provided via method overload.</param>
    public void OnBeginDrag( PointerEventData eventData )
    {
        // If no one listens
        if (!OnBeginDragSignal.HasListeners)
            return;

        // The start position and touch flag are only recorded while begin-drag has listeners.
        startDragPos = eventData.position;
        isTouching = true;
        OnBeginDragSignal.Invoke(eventData.position);
    }

    /// <summary>
    /// Tracks the user drag on UI panel.
    /// </summary>
    /// <param name="eventData">Event data provided via method overload.</param>
    public void OnDrag( PointerEventData eventData )
    {
        // If no one listens
        if (!OnDragSignal.HasListeners)
            return;
        
        // Like the start position, this is kept only while drag has listeners.
        dragPos = eventData.position;
        OnDragSignal.Invoke(eventData.position);
    }
    
    Vector3 startDragPos;
    Vector3 dragPos;
    
    /// <summary>
    /// Set true by a begin drag and false by an end drag, but only when each had listeners.
    /// </summary>
    bool isTouching;
    
    /// <summary>
    /// Stop tracking touch on UI panel.
    /// </summary>
    /// <param name="eventData">Event data provided via method overload.</param>
    public void OnEndDrag( PointerEventData eventData )
    {
        // If no one listens
        if (!OnEndDragSignal.HasListeners)
            return;
        
        dragPos = eventData.position;
        // Skipped when there are no end listeners, so the flag then stays true.
        isTouching = false;
        OnEndDragSignal.Invoke(eventData.position);
    }

    /// <summary>
    /// If it's just a tap
    /// </summary>
    /// <param name="eventData">Event data provided via method overload.</param>
    public void OnPointerDown( PointerEventData eventData )
    {
        // If no one listens
        if (!OnDownSignal.HasListeners)
            return;
        
        OnDownSignal.Invoke(eventData.position);
    }

    /// <summary>
    /// If it's just a tap
    /// </summary>
    /// <param name="eventData">Event data provided via method overload.</param>
    public void OnPointerUp( PointerEventData eventData )
    {
        // If no one listens
        if (!OnUpSignal.HasListeners)
            return;
        
        OnUpSignal.Invoke(eventData.position);
    }
    
    /// <summary>
    /// If it's just a tap
    /// </summary>
    /// <param name="eventData">Event data provided via method overload.</param>
    public void OnPointerClick( PointerEventData eventData )
    {
        // If no one listens
        if (!OnClickSignal.HasListeners)
            return;
        
        // Unity raises click after up only when the press and the release hit this same object.
        OnClickSignal.Invoke(eventData.position);
    }
}
