/*
 * Main menu root: it registers itself, shows the best score, the language logo and a sprite for
 * the stored cola amount, and listens to the matching events to keep them current. Play opens the
 * cola popup when the ad promotion allows it and a rewarded video is available. Otherwise it
 * resets the promotion and switches to the action state. The other buttons open popups.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuRoot : RootBase
{

    [SerializeField] Text scoreText;

    [SerializeField] Image engLogo;
    [SerializeField] Image cnLogo;
    
    [Header("Renlania numbers")]
    [SerializeField] Sprite[] numbersSprites;
    [SerializeField] Image renlaniaNumbersImage;

    MenuAnimationController animController;
    
    AdPromotionController adPromotionController;

    void Awake()
    {
        base.Awake();
        Game.Roots.MenuRoot = this;

        animController = GetComponent<MenuAnimationController>();

        scoreText.text = Game.Settings.BestScore.ToString();
		UpdateLogo(Game.Settings.Language);

		OnColaAmountChanged(Game.Settings.ColaAmount);

		Game.Events.BestScoreChanged.Listen(OnBestScoreChanged);
		Game.Events.LanguageChanged.Listen(UpdateLogo);
		Game.Events.ColaAmountChanged.Listen(OnColaAmountChanged);

        adPromotionController = new AdPromotionController();
	}

    /// <summary>
    /// Raised in Start rather than Awake, so every Awake in the scene has already run.
    /// </summary>
    void Start() {
		Game.Events.TimeForRateUsPopup.Invoke();
    }

	void OnColaAmountChanged(int amount) {
		if (amount >= 0) {
			// The amount indexes numbersSprites directly, so 3 shows the fourth sprite; negative
			// amounts leave the image unchanged.
			renlaniaNumbersImage.sprite = numbersSprites[amount];
		}
	}

	void OnBestScoreChanged(int value)
	{
		scoreText.text = Game.Settings.BestScore.ToString();
	}

	public void OnPlayClick()
	{
        // The promotion is reset only on the path that starts the game, not when the popup opens.
        if (adPromotionController.IsOkayToShowADsProm() && Game.AdsManager.IsAvailable(AdsType.REWARDED_VIDEO))
        {
            Game.UiManager.Open(PopupId.GetCola, null);
        } else
        {
            adPromotionController.Reset();
            Game.StateManager.SetState(GameState.Action);
        }
	}

	public void OnGearClick() {
		animController.OnGearClick();
	}

    public void OnSettingsClick() {
        Game.UiManager.Open(PopupId.Settings, null);
    }

    public void OnInfoClick() {
       Game.UiManager.Open(PopupId.Info, null);
    }

    public void OnHelpClick () {
        Game.UiManager.Open(PopupId.Help, null);
    }

	public void OnRenlaniaClick() {
		Game.UiManager.Open(PopupId.GetCola, null);
	}

	void UpdateLogo(LanguageKind kind)
	{
		cnLogo.gameObject.SetActive(kind == LanguageKind.Chinese);
		engLogo.gameObject.SetActive(kind != LanguageKind.Chinese);
	}
    
    public override void Unload ()
	{
        Game.Roots.MenuRoot = null;
		base.Unload();
    }
}
