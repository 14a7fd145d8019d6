/*
 * A countdown popup that starts at maxTicks and drops by one on each repeating timer tick. At zero
 * it closes, sets the Enemy and Common time scales back to 1 and stops the timer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResumePopup : GenericPopup
{
    [Header("ResumePopup")]
    [SerializeField] private Text text;

    [SerializeField] private int maxTicks;
    [SerializeField] private float timeForResume;

    private int currentTicks;
    private Tween tickTween;
    
    public override void Activate(object data)
    {
        currentTicks = maxTicks;
        UpdateText();

        // Each tick is timeForResume / maxTicks long, for example 3 s over 3 ticks gives one per
        // second; the timer is then moved to the Unscaled layer.
        Game.TimerManager.Start(timeForResume / maxTicks, OnSecondTicked, TimeScaleLayer.Common).SetRepeated().SetLayer(TimeScaleLayer.Unscaled);
    }

    private void OnSecondTicked()
    {
        currentTicks--;
        
        if (currentTicks <= 0)
        {
            ResumeGame();
            return;
        }
        
        tickTween.Kill();
        // The number shrinks and fades out, is swapped by UpdateText at that point, then grows and
        // fades back in.
        tickTween = DOTween.Sequence()
            .Append(text.transform.DOScale(0.7f, 0.12f).SetEase(Ease.OutBack).OnComplete(UpdateText))
                .Join(text.DOFade(0, 0.12f))
            .Append(text.transform.DOScale(1f, 0.12f).SetEase(Ease.OutBack))
                .Join(text.DOFade(1, 0.12f));
    }

    private void UpdateText()
    {
        text.text = currentTicks.ToString();
    }

    private void ResumeGame()
    {
        CloseSelf();
        
        Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 1, 1f);
        Game.TimeScale.SetScale(TimeScaleLayer.Common, 1, 1f);
        Game.TimerManager.Stop(OnSecondTicked);
    }
}
