/*
 * Debug popup whose click handlers raise the saved best score by fixed amounts, or open the
 * rate-us and revive popups with no data.
 */
using UnityEngine;

public class DebugSettingsPopup : GenericPopup
{
	public override void Activate(object data)
	{
		base.Activate(data);
	}

	public void Add5ScoreClick()
	{
		Game.Settings.BestScore += 5;
	}
	
	public void Add250ScoreClick()
	{
		Game.Settings.BestScore += 250;
	}
	
	public void Add50000ScoreClick()
	{
		Game.Settings.BestScore += 50000; 
	}
	
	public void OpenRateUs()
	{
		Game.UiManager.Open(PopupId.RateUs,null);
	}
	
	public void OpenRevive()
	{
		Game.UiManager.Open(PopupId.Revive,null);
	}
}
