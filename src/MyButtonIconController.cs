using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils.ExtensionMethods;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Shifts the icons by displacement while pressed and shifts them back on release or exit.
/// </summary>
public class MyButtonIconController :  MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	[SerializeField]
	private List<Graphic> icons = new List<Graphic>();

	private bool isPressed;

	[SerializeField]
	private Vector2 displacement = new Vector2(0, -2);

	private Button relatedButton;

	private void Awake()
	{
		// With no icons assigned, every child Graphic is collected except this object's own, whose
		// parent is transform.parent.
		if (icons.IsEmpty())
		{
			icons.AddRange(GetComponentsInChildren<Graphic>().Where(i => i.transform.parent != transform.parent));
		}
		relatedButton = GetComponent<Button>();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		MoveDown();
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		MoveUp();	
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		MoveUp();	
	}
	
	private void MoveUp()
	{
		// Only a prior press undoes the offset, even if the button stopped being interactable
		// meanwhile, so an exit followed by a release restores the icons once.
		if (!isPressed) return;
		isPressed = false;
		
		icons.ForEach(i => i.transform.MoveBy(-displacement));
		
	}

	private void MoveDown()
	{
		if (relatedButton != null && !relatedButton.interactable) return;
		isPressed = true;
		
		icons.ForEach(i => i.transform.MoveBy(displacement));
	}
	
}
