/*
 * Base popup: activation does nothing by default, and closing hides the UI through Game.UiManager.
 */
using UnityEngine;

public class GenericPopup : ExtendedBehaviour 
{
	[Header ("Generic")]
	public bool CanBeClosedByClickOnFade = true;
	
	public bool HasCustomDecor;

	public virtual void Activate (object data)
	{
	}

    public virtual void CloseSelf()
    {
        Game.UiManager.Hide();
    }
}
