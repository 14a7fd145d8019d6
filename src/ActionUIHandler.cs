/*
 * Drives the in-battle HUD from game events: the score pulse, the arrow reload indicator, the
 * cola-powered ultimate button, the game-over fade with its revive popup, pooled combo and warning
 * elements, and a queue of tutorial steps. Awake copies the shader materials, subscribes every
 * handler and applies the first-launch and arrow-UI flags. The ultimate button is turned off and
 * on by damage, revive, cola changes and a cooldown timer chained after each ultimate attack. The
 * pause and ultimate handlers stop the Enemy and Common time-scale layers before opening their
 * popups.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ActionUIHandler : ExtendedBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Text scoreText;
    [SerializeField]
    private Color highlightColor;

    [Space]
    [SerializeField]
    private Image gameOverFade;
    [SerializeField]
    private float gameOverFadeAlpha;

    [Space]
    [SerializeField]
    private Image arrowReloadImage;
    [SerializeField]
    private Transform arrowReloadParent;
    private Sequence arrowReloadSeq;

    [Space]
    [SerializeField]
    private WarningElement warningElement;

    [Space]
    [SerializeField]
    private Button ultimateButton;
    [SerializeField]
    private Image colaCountImage;
    [SerializeField]
    private Sprite[] _colasCountImages;

    [Space]
    [SerializeField]
    private Button pauseButton;

    [SerializeField]
    private Transform tutorialContent;

    [SerializeField] private float showReviveDelay = 1.5f;

    /// <summary>
    /// Queue of pending tutorial steps in arrival order; only the head is shown, as a clone stored
    /// in currentTutorialStep.
    /// </summary>
    private List<TutorialStepContent> tutorialSteps;
    private GameObject currentTutorialStep;

    private static System.Action gs;

    public GameObject ReloadedElement => arrowReloadParent.gameObject;
    public GameObject UltimateButton => ultimateButton.gameObject;
    public GameObject PauseButton => pauseButton.gameObject;

    private void Awake()
    {
        gameOverFade.color = gameOverFade.color.WithAlpha(0);

        scoreText.text = Game.Roots.ActionRoot.Score.ToString();
        // Copies the material so the _EffectAmount changes, like the _Alpha and _Slider changes
        // below, affect this image only and not every image using the same asset.
        colaCountImage.material = new Material(colaCountImage.material);
        colaCountImage.material.SetFloat("_EffectAmount", 0);

        arrowReloadImage.material = new Material(arrowReloadImage.material);
        arrowReloadImage.material.SetFloat("_Alpha", 1);
        arrowReloadImage.material.SetFloat("_Slider", 1);

        tutorialSteps = new List<TutorialStepContent>();

        Game.Events.ActionGameOver.Listen(ShowGameOver);
        Game.Events.ActionResume.Listen(HideGameOver);
        Game.Events.EnemyKilled.Listen(OnEnemyKilled);
        Game.Events.KittyShooted.Listen(AnimateArrowReload);
        Game.Events.KittyWasDamaged.Listen(OnKittyDamagedRoutines);
        Game.Events.KittyActiveOrRevived.Listen(OnKittyBackToLifeRoutines);
        Game.Events.Combo.Listen(OnCombo);
        Game.Events.ColaAmountChanged.Listen(OnColaAmountChanged);
        Game.Events.ShowTutorialStep.Listen(OnTutorialShow);
        Game.Events.EndTutorialStep.Listen(OnTutorialHide);
        Game.TimeScale.ListenUpdate(TimeScaleLayer.Common, CommonUpdate);
        Game.Events.ShowWarning.Listen(OnShowWarning);

        // Applies the stored cola count once so the sprite and button state match it before any
        // change event arrives.
        OnColaAmountChanged(Game.Settings.ColaAmount);

        if (Game.IsDebug) // first launch waves spawn disalble for debug
        {
            int targetBlock = Game.Roots.ActionRoot.DebugSettings.StartingBlockIndex;

            // In debug builds the first-launch flow runs only when starting from block 0; any
            // other starting block clears the flag.
            Game.Settings.IsFirstLaunch = targetBlock == 0;
        }

        // On first launch the arrow, ultimate and pause buttons start hidden; ShowActiveButtons is
        // the matching method that reveals them again.
        if (Game.Settings.IsFirstLaunch)
        {
            HideActiveButtons();
        }

        if (Game.Roots.ActionRoot.Data.disableArrowUI)
        {
            Game.Roots.ActionRoot.ActionUI.ReloadedElement.SetActive(false);
        }
    }

    private void OnTutorialShow(TutorialStepContent data)
    {
        // Disabled steps are dropped without entering the queue.
        if (data.IsDisabled())
        {
            return;
        }

        tutorialSteps.Add(data);

        // Only one step is on screen at a time; later steps wait in the list until the current one
        // is hidden.
        if (currentTutorialStep == null)
        {
            InstantiateTutorialStep();
        }
    }

    private void InstantiateTutorialStep()
    {
        if (tutorialSteps.Count > 0)
        {
            currentTutorialStep = Instantiate(tutorialSteps.First().gameObject, tutorialContent);
        }
    }

    private void HideActiveButtons()
    {
        Game.Roots.ActionRoot.ActionUI.ReloadedElement.SetActive(false);
        Game.Roots.ActionRoot.ActionUI.UltimateButton.SetActive(false);
        Game.Roots.ActionRoot.ActionUI.PauseButton.SetActive(false);
    }

    private void ShowActiveButtons()
    {
        if (!Game.Roots.ActionRoot.Data.disableArrowUI)
        {
            Game.Roots.ActionRoot.ActionUI.ReloadedElement.SetActive(true);
        }
        Game.Roots.ActionRoot.ActionUI.UltimateButton.SetActive(true);
        Game.Roots.ActionRoot.ActionUI.PauseButton.SetActive(true);
    }
    
    private void OnTutorialHide(GameObject tutorialStepObject)
    {
        // Only the currently shown clone removes the queue head; an event for any other object
        // goes straight to the show-next check.
        if (currentTutorialStep == tutorialStepObject)
        {
            Destroy(tutorialStepObject);
            tutorialSteps.RemoveAt(0);
            currentTutorialStep = null;
        }

        if (currentTutorialStep == null && tutorialSteps.Count > 0)
        {
            InstantiateTutorialStep();
        }
    }

    private void SetUltumateCooldown()
    {
        // Starts a KittyUltimateCooldown timer on the Common layer; when it ends,
        // EnableUltimateButton runs its cola and ad check before re-enabling.
        Game.TimerManager.
            Start(Game.Roots.ActionRoot.Data.KittyUltimateCooldown, ()=> EnableUltimateButton(), TimeScaleLayer.Common)
            .SetLayer(TimeScaleLayer.Common);
    }

    private void CommonUpdate(float timeScale)
    {
        if (arrowReloadSeq != null)
        {
            // Keeps the reload animation tied to the Common layer, so slowing or pausing that
            // layer also slows or freezes the indicator.
            arrowReloadSeq.timeScale = timeScale;
        }
    }

    private void OnCombo(List<ComboData> enemies, bool ShowComboText)
    {
        // A null Pop result, or an object that is not a ComboElement, yields null here and is
        // skipped.
        ComboElement instance = Game.PoolManager.GetPool(ObjectPoolName.ComboElement).Pop() as ComboElement;

        if (instance != null)
        {
            instance.Init(enemies, ShowComboText);
        }
    }

    private void OnShowWarning(e_WarningID requestedWarningID)
    {
        WarningElement instance = Game.PoolManager.GetPool(ObjectPoolName.WarningElement).Pop() as WarningElement;

        if (instance != null)
        {
            instance.Init(requestedWarningID);
        }
        // A Next_Battle warning also announces the new battle, whether or not a pooled element was
        // available.
        if(requestedWarningID == e_WarningID.Next_Battle)
        {
            Game.Events.NextBattleStarted.Invoke();
        }
    }

    private void OnEnemyKilled(AEnemy enemy, bool ingnoreScore = false)
    {
        // Kills that should not count skip the score refresh and pulse.
        if (ingnoreScore)
        {
            return;
        }

        scoreText.text = Game.Roots.ActionRoot.Score.ToString();
        scoreText.DOKill();
        // Pulses the text to 1.2 and flashes highlightColor for 0.1 s each way, then returns to
        // scale 1 and white.
        scoreText.transform.DOScale(1.2f, 0.1f).OnComplete(() => scoreText.transform.DOScale(1f, 0.1f));
        scoreText.DOColor(highlightColor, 0.1f).OnComplete(() => scoreText.DOColor(Color.white, 0.1f));
    }

    private void AnimateArrowReload()
    {
        arrowReloadSeq.Kill();
        // Fades the arrow out over 0.05 s, then snaps the fill to empty and the arrow back to
        // visible in 0.01 s each. It refills over KittyShootCooldown seconds with an InQuad ease,
        // then pops the parent to 1.1 and back.
        arrowReloadSeq = DOTween.Sequence()
            .Append(arrowReloadImage.material.DOFloat(0, "_Alpha", 0.05f))
            .Append(arrowReloadImage.material.DOFloat(0, "_Slider", 0.01f))
            .Append(arrowReloadImage.material.DOFloat(1, "_Alpha", 0.01f))
            .Append(arrowReloadImage.material.DOFloat(1, "_Slider", Game.Roots.ActionRoot.Data.KittyShootCooldown)
                .SetEase(Ease.InQuad))
            .Append(arrowReloadParent.DOScale(1.1f, 0.1f))
            .Append(arrowReloadParent.DOScale(1, 0.2f));
    }

    private void ShowGameOver()
    {
        gameOverFade.DOKill();
        gameOverFade.DOFade(gameOverFadeAlpha, showReviveDelay);
        // The revive popup opens at 80% of the fade time, before the fade ends; with the default
        // 1.5 s that is after 1.2 s.
        Game.TimerManager.Start(0.8f * showReviveDelay, () =>
        {
            Game.UiManager.Open(PopupId.Revive, Game.Roots.ActionRoot.Score);
        }, TimeScaleLayer.Common);
    }

    private void HideGameOver()
    {
        gameOverFade.DOKill();
        // On resume the overlay fades back out over the same duration.
        gameOverFade.DOFade(0, showReviveDelay);
    }

    private void StopGameFlow()
    {
        // Sets the Enemy and Common time-scale layers to 0, passing 0.3 as the last argument, so
        // play halts behind the popup.
        Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 0, 0.3f);
        Game.TimeScale.SetScale(TimeScaleLayer.Common, 0, 0.3f);
    }

    public void OnPauseButtonClick()
    {
        StopGameFlow();
        Game.UiManager.Open(PopupId.Pause, new PausePopup.PausePopupData() { isOpenedFromActionPhase = true });
    }

    private void OnColaAmountChanged(int amount)
    {
        // This line can only turn the button off: with no cola it becomes non-interactable, but a
        // positive amount never re-enables it, which is left to EnableUltimateButton.
        ultimateButton.interactable = ultimateButton.interactable && amount > 0;
        // The shader effect is 1 while the button is disabled and 0 while it is usable.
        colaCountImage.material.SetFloat("_EffectAmount", System.Convert.ToInt32(!ultimateButton.interactable));// 1 or 0;

        if (amount >= 0)
        {
            // Picks the sprite for the count, clamped to the last one; with 4 sprites, an amount
            // of 7 uses index 3. Negative amounts leave the sprite unchanged.
            colaCountImage.sprite = _colasCountImages[System.Math.Min(_colasCountImages.Length - 1, amount)];
        }

        ultimateButton.transform.DOKill();
        // Bumps the button to 1.3 and back, 0.2 s each way, on every change.
        ultimateButton.transform.DOScale(1.3f, 0.2f).SetLoops(2, LoopType.Yoyo);
    }

    private void DisableUltimateButton()
    {
        ultimateButton.interactable = false;
        colaCountImage.material.SetFloat("_EffectAmount", 1); // 1 or 0;
    }

    public void EnableUltimateButton()
    {
        // The button stays disabled only when there is no cola and no rewarded video to earn more.
        // With zero cola but an ad ready, it is enabled so the click can offer the ad.
        if (Game.Settings.ColaAmount <= 0 && !Game.AdsManager.IsAvailable(AdsType.REWARDED_VIDEO))
        {
            return;
        }

        ultimateButton.interactable = true;
        colaCountImage.material.SetFloat("_EffectAmount", 0); // 1 or 0;
    }

    public void OnMiomiButtonClick()
    {
        // Clicks are ignored while the kitty is dead.
        if (!Game.Roots.ActionRoot.Kitty.IsAlive)
        {
            return;
        }

        // With no cola, the click pauses play and opens the GetCola popup if a rewarded video is
        // available, and does nothing otherwise; no cola is spent.
        if (Game.Settings.ColaAmount <= 0)
        {
            if (!Game.AdsManager.IsAvailable(AdsType.REWARDED_VIDEO))
            {
                return;
            }
            StopGameFlow();
            Game.UiManager.Open(PopupId.GetCola, new SettingsPopup.SettingsPopupData() { isOpenedFromActionPhase = true });
            return;
        }

        // The button stays disabled for the duration UltimateAttack returns, then for
        // KittyUltimateCooldown, before EnableUltimateButton is tried.
        DisableUltimateButton();
        Game.TimerManager.Start(
            Game.Roots.ActionRoot.Kitty.UltimateAttack(), 
            () =>
            {
                SetUltumateCooldown();
            }, TimeScaleLayer.Common);
        // Cola is spent after the attack starts, and the spend is reported to tracking.
        Game.Settings.ColaAmount--;
        Game.Tracking.KittyColaSpent.Send();
    }

    private void OnKittyDamagedRoutines()
    {
        // Damage disables the ultimate; revive calls EnableUltimateButton, which applies the cola
        // and ad check.
        DisableUltimateButton();
    }

    private void OnKittyBackToLifeRoutines()
    {
        EnableUltimateButton();
    }
}
