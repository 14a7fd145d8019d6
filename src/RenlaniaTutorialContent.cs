/*
 * A tutorial step that animates its text and ultimate button. Clicking the button releases the
 * game, which shows the ultimate and pause buttons, and then fires the kitty's ultimate attack.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RenlaniaTutorialContent : TutorialStepContent
{
	[SerializeField] private Button ultymateButton;
	
	public override void ReleaseGame()
	{
		base.ReleaseGame();

		Game.Roots.ActionRoot.ActionUI.UltimateButton.SetActive(true);
		Game.Roots.ActionRoot.ActionUI.PauseButton.SetActive(true);
	}

	protected override void Animation()
	{
		TextAnimation(text);
		ButtonAnimation(ultymateButton);
	}

	public void OnUltimateClick()
	{
		ReleaseGame();
		Game.Roots.ActionRoot.Kitty.UltimateAttack();
	}
}
