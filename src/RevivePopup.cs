/*
 * An end-of-run popup that shows the last and best scores and either offers a revive or goes
 * straight to the home and restart buttons. Outside the action state it plays the revive
 * animation. In the action state it first sets the background's skin, then falls back to restart
 * when revives are used up, the score is below minScoreToRevive or no rewarded video is available.
 * A watched rewarded video resumes the action and closes the popup.
 */
using System;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DictionaryOfBackAndString : SerializableDictionary<BackgroundStyle, string> {}

public class RevivePopup : GenericPopup
{
    [SerializeField] private int minScoreToRevive;
    
    [Space]
    [SerializeField] private SkeletonGraphic animation;

    [Space]
    [SerializeField] private Text bestScoreText;
    [SerializeField] private Text lastScoreText;

    [Space]
    [SerializeField] private float animationTime;
    
    [Space]
    [SerializeField] private CanvasGroup reviveButton;
    [SerializeField] private CanvasGroup homeButton;
    [SerializeField] private CanvasGroup restartButton;

    [Space]
    [SerializeField] private DictionaryOfBackAndString backNames;
    
    private int lastScore = 0;
    private float animProgress;
    private Tween progressTween;

    private bool isRestartStateShown;

    public override void Activate(object data)
    {
        base.Activate(data);

        // A non-int argument keeps the lastScore from the previous activation.
        if (data is int)
        {
            lastScore = (int) data;
        }

        lastScoreText.text = lastScore.ToString();
        bestScoreText.text = Game.Settings.BestScore.ToString();

        isRestartStateShown = false;
        
        if (Game.StateManager.CurrentState != GameState.Action)
        {
            InitForRevive();
        }
        else
        {
            string skinName;
            // With no entry for the current background, skinName stays null and is still passed to
            // SetSkin.
            backNames.TryGetValue(Game.Roots.ActionRoot.BackController.CurrentBack, out skinName);
            animation.Skeleton.SetSkin(skinName);
            
            if (Game.Roots.ActionRoot.Kitty.GetRevivesAmountForThisSession() >=
                Game.Roots.ActionRoot.Data.RevivesPerPlaySession ||
                lastScore < minScoreToRevive ||
                !Game.AdsManager.IsAvailable(AdsType.REWARDED_VIDEO))
            {
                InitForRestart();
            }
            else
            {
                InitForRevive();
            }
        }
    }

    private void InitForRevive()
    {
        homeButton.alpha = 0;
        homeButton.transform.ScaleTo(0f);
        
        restartButton.alpha = 0;
        restartButton.transform.ScaleTo(0f);
        
        animProgress = 0f;

        progressTween.Kill();
        // Drives animProgress from 0 to 1 with OutQuart easing; each update pushes the progress to
        // the skeleton and, once it passes 0.7, calls ShowRestartState.
        progressTween = DOTween.To(x =>
        {
            animProgress = x;
        }, 0, 1, animationTime).SetEase(Ease.OutQuart).OnUpdate(() =>
        {
            animation.SetProgress(animProgress);

            if (animProgress > 0.7f)
            {
                ShowRestartState();
            }
        });
        
        animation.color = animation.color.WithAlpha(0);
        animation.DOColor(animation.color.WithAlpha(1), 0.1f).SetDelay(0.2f);
    }
    
    private void InitForRestart()
    {
        // Restart mode jumps the animation to its end and shows the buttons with no delay.
        animProgress = 1;
        
        animation.SetProgress(animProgress);
        ShowRestartState(true);  
    }

    /// <summary>
    /// isRestartStateShown stops the many updates past 0.7 from repeating the swap; instant mode
    /// sets every duration and delay to zero.
    /// </summary>
    private void ShowRestartState(bool isInstant = false)
    {
        if (isRestartStateShown)
            return;

        isRestartStateShown = true;
        
        float duration = isInstant ? 0 : 0.3f;
        float fadeTime = isInstant ? 0 : 0.2f;

        float delay = isInstant ? 0 : 0.2f;
        float fadeDelay = isInstant ? 0 : 0.3f;
        
        if (restartButton != null)
        {
            reviveButton.transform.DOScale(0, duration).SetEase(Ease.OutBack);
            reviveButton.DOFade(0, fadeTime);
        }
        
        if (homeButton != null)
        {
            homeButton.transform.DOScale(1, duration).SetDelay(delay);
            homeButton.DOFade(1, fadeTime).SetDelay(fadeDelay);
        }
        
        if (restartButton != null)
        {
            restartButton.transform.DOScale(1, duration).SetDelay(delay);
            restartButton.DOFade(1, fadeTime).SetDelay(fadeDelay);
        }
    }
    
    public void OnReviveClick()
    {
        Game.AdsManager.Show(OnAdsWatched, AdsType.REWARDED_VIDEO);
    }

    private void OnAdsWatched()
    {
        Game.Events.ActionResume.Invoke();
        CloseSelf();
        
        Game.Tracking.ReviveUsed.Send();
        Game.Tracking.ScoreWhenRevived.Send(Game.Roots.ActionRoot.Score);
    }
    
    public void OnHomeClick()
    {
        Game.AudioManager.PlaySound(AudioId.ClickSound);
        Game.StateManager.SetState(GameState.Menu, true, true);
    }

    public void OnRestartClick()
    {
        Game.AudioManager.PlaySound(AudioId.Meoki_Gigle);
        Game.StateManager.SetState(GameState.Action, true, true);
    }

    /// <summary>
    /// Each tap doubles the progress tween's speed: two taps make it run four times as fast.
    /// </summary>
    public void OnBlobClick()
    {
        if (progressTween != null)
        {
            progressTween.timeScale *= 2;
        }
    }
}
