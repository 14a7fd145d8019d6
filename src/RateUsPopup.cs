using UnityEngine;

public class RateUsPopup : GenericPopup
{
    public override void Activate(object data)
    {
        
    }

	public void OnRateClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.DorriTia.Kitty");
		// Rating stores 3 here; Later leaves the count unchanged.
		Game.Settings.RateUsRequestsCount = 3;

		CloseSelf();
	}
	
	public void OnLaterClick()
	{
		CloseSelf();
	}
}
