using UnityEngine;

public class RateUsPopup : GenericPopup
{
    public override void Activate(object data)
    {
        
    }

	public void OnRateClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.DorriTia.Kitty");
		// Rating uses up the allowed requests; Later leaves the count unchanged.
		Game.Settings.RateUsRequestsCount = RateUsController.ALLOWED_RATE_US_PER_PLAYER;

		CloseSelf();
	}
	
	public void OnLaterClick()
	{
		CloseSelf();
	}
}
