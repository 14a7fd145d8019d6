/*
 * A popup that tracks the player's cola toward a total of five, shown as five full or empty icons,
 * a number sprite and a ready or get-more message. Activate fills the row once and then redraws it
 * on every ColaAmountChanged event. A watched rewarded video adds one cola and plays a voice line.
 * When the popup was opened from the action phase, closing it opens the Resume popup instead.
 */
using I2.Loc;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetColaPopup :  GenericPopup
{
	[Header("Specific")]
	[Space]
	[SerializeField] private Text text;

	[SerializeField] private Sprite[] numbersSprites;
	[SerializeField] private Image numberImage;
	[SerializeField] private Button getColaButton;
	
	[Header("Cola Items")]
	[SerializeField] private Transform colaContainer;
	[SerializeField] private GameObject colaItemPrefab;
	[SerializeField] private Sprite fullColaSprite;
	[SerializeField] private Sprite emptyColaSprite;

	private SettingsPopup.SettingsPopupData data;
	private List<Image> colaItems = new List<Image>();

	public override void Activate(object data)
	{
		if (data is SettingsPopup.SettingsPopupData)
		{
			this.data = (SettingsPopup.SettingsPopupData) data;
		}
			
		SpawnColaItems();
		OnColaAmountChanged(Game.Settings.ColaAmount);

		Game.Events.ColaAmountChanged.Listen(OnColaAmountChanged);
	}
	
	private void OnColaAmountChanged(int amount)
	{
		// Readiness reads the stored amount, not the argument; at 5 or more the get-cola button is
		// hidden.
		bool isReady = Game.Settings.ColaAmount >= 5;
		
		numberImage.gameObject.SetActive(amount > 0);
		if (amount > 0)
		{
			// Sprites are indexed from one, so amount 3 shows numbersSprites[2].
			numberImage.sprite = numbersSprites[amount - 1];
		}
		
		getColaButton.gameObject.SetActive(!isReady);
		getColaButton.transform.DOKill();
		getColaButton.transform.DOScale(new Vector3(0.97f, 1.03f), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
		
		text.text = isReady ? ScriptLocalization.MENU.RenlaniaIsReady : ScriptLocalization.MENU.GetMoreKittyCola;
		
		UpdateColaItems();
		
		Game.Tracking.KittyColaEarned.Send();
	}

	public void OnGetColaClick()
	{
		Game.AdsManager.Show(OnAdsWatched, AdsType.REWARDED_VIDEO);
	}

	private void OnAdsWatched()
	{
		Game.Settings.ColaAmount++;
		PlayNewColaSound();
	}
	
	private void PlayNewColaSound()
	{
		Game.AudioManager.PlaySound(AudioId.Meoki_Got_Cola_VO);
	}
	
	private void SpawnColaItems()
	{
		// Five slots, matching the five-cola threshold used for readiness.
		for (var i = 0; i < 5; i++)
		{
			var obj = Instantiate(colaItemPrefab, colaContainer);
			obj.SetActive(true);
			
			colaItems.Add(obj.GetComponent<Image>());
		}
		
		UpdateColaItems();
	}
	
	private void UpdateColaItems()
	{
		for (var i = 0; i < 5; i++)
		{
			// Slot i is full when i < ColaAmount: with 2 cola, slots 0 and 1 are full and slots 2
			// to 4 are empty.
			if (i <= Game.Settings.ColaAmount - 1)
			{
				colaItems[i].sprite = fullColaSprite;
			}
			else
			{
				colaItems[i].sprite = emptyColaSprite;
			}
		}
	}
	
	public override void CloseSelf()
	{
		if (data != null && data.isOpenedFromActionPhase)
		{
			Game.UiManager.Open(PopupId.Resume);
			return;
		}
		
		base.CloseSelf();
	}
}
