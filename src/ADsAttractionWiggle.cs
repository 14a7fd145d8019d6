/*
 * Pulses this object's scale to draw attention to a rewarded-ad offer while the player has fewer
 * than 5 colas and a rewarded video is available. Start waits InitialDelay on the Common
 * time-scale layer before the first check. Update then checks each frame, and each pulse arms a
 * WigleDelay timer that re-opens the gate.
 */
using UnityEngine;
using DG.Tweening;

public class ADsAttractionWiggle : MonoBehaviour
{
    private Sequence BtnSequence;
    private TimerManager.Timer WigleTimer;
    private bool CanWigleAgain;

    [SerializeField, Range(2,20)]
    private float WigleDelay = 6f;
    [SerializeField, Range(2,20)]
    private float InitialDelay = 4f;

    private void Awake()
    {
        
    }

    private void Start()
    {
        CanWigleAgain = false;
        WigleTimer = Game.TimerManager.Start(InitialDelay, () => { CanWigleAgain = true; }, TimeScaleLayer.Common);
    }

    private void Update()
    {
        CheckForWigle();
    }

    protected virtual void CheckForWigle()
    {
        // The gate stays false until a timer callback sets it, so at most one pulse starts per
        // delay period.
        if (!CanWigleAgain)
        {
            return;
        }

        if (Game.Settings.ColaAmount >= 5)
        {
            return;
        }

        if (!Game.AdsManager.IsAvailable(AdsType.REWARDED_VIDEO))
        {
            return;
        }

        Wigle();
    }

    private void Wigle()
    {
        // Kills any unfinished pulse so a new one does not overlap it; the four steps take 0.6 s
        // in total.
        BtnSequence.Kill();
        BtnSequence = DOTween.Sequence()
            .Append(transform.DOScale(1.1f, 0.1f))
            .Append(transform.DOScale(1f, 0.2f))
            .Append(transform.DOScale(1.2f, 0.1f))
            .Append(transform.DOScale(1f, 0.2f));

        CanWigleAgain = false;
        WigleTimer = Game.TimerManager.Start(WigleDelay, () => { CanWigleAgain = true; }, TimeScaleLayer.Common);
    }
}
