using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
///     Simple input of clicks, touches and drags on the UI panel.
/// </summary>
public class InputHandlerByRaycasts : ExtendedBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, 
    IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    /// <summary>
    /// Screen positions are turned into rays through this camera, so it must render the scene the
    /// rays should hit.
    /// </summary>
    [SerializeField]
    Camera camera;
    
    /// <summary>
    /// Only colliders on these layers are hit. The ray has no length limit, and the nearest hit is
    /// used.
    /// </summary>
    public LayerMask layersToHit;
    
    /// <summary>
    /// These signals carry world-space hit points, not screen positions.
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
        
        Ray ray = camera.ScreenPointToRay(eventData.position);
        // A miss fires no signal and leaves the stored start position and touch flag unchanged.
        if (!Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, layersToHit)) 
            return;
        
        startDragPos = hit.point;
        isTouching = true;
        OnBeginDragSignal.Invoke(startDragPos);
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
        
        Ray ray = camera.ScreenPointToRay(eventData.position);
        if (!Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, layersToHit)) 
            return;
        
        dragPos = hit.point;
        OnDragSignal.Invoke(dragPos);
    }

    /// <summary>
    /// Every handler reuses this, and each raycast overwrites it, so read it only right after a
    /// successful hit.
    /// </summary>
    RaycastHit hit = new RaycastHit();
    
    Vector3 startDragPos;
    Vector3 dragPos;
    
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
        
        Ray ray = camera.ScreenPointToRay(eventData.position);
        // If this ray misses, isTouching stays true and listeners never get the end of the drag.
        if (!Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, layersToHit)) 
            return;
        
        dragPos = hit.point;
        isTouching = false;
        OnEndDragSignal.Invoke(dragPos);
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
        
        Ray ray = camera.ScreenPointToRay(eventData.position);
        // A press or release that misses the layers is dropped, so down and up signals need not
        // come in pairs.
        if (!Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, layersToHit)) 
            return;
        
        OnDownSignal.Invoke(hit.point);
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
        
        Ray ray = camera.ScreenPointToRay(eventData.position);
        if (!Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, layersToHit)) 
            return;
        
        OnUpSignal.Invoke(hit.point);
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
        
        Ray ray = camera.ScreenPointToRay(eventData.position);
        if (!Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, layersToHit)) 
            return;
        
        OnClickSignal.Invoke(hit.point);
    }
    
    
}
