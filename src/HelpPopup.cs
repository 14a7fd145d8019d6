/*
 * A popup with no behavior of its own beyond the base activation.
 */
using UnityEngine;

public class HelpPopup : GenericPopup
{
	public override void Activate(object data)
	{
		base.Activate(data);
	}
}
