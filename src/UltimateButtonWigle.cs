/*
 * Pulses the cola button in any frame where it qualifies: cola above zero, the button
 * interactable, and at least MinEnemiesToWigle enemies close to the player. The gate opens in
 * Awake, so the first pulse can happen immediately, and each pulse then closes it for WigleDelay
 * seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UltimateButtonWigle : MonoBehaviour
{
    private bool CanWigleAgain;
    private Sequence BtnSequence;
    private TimerManager.Timer WigleTimer;

    [SerializeField]
    private Button ColaButton;

    [SerializeField, Range(1, 20)]
    private int MinEnemiesToWigle = 8;
    [SerializeField, Range(1, 10)]
    private float WigleDelay = 3f;

    private void Awake()
    {
        CanWigleAgain = true;
    }

    private void Update()
    {
        CheckForWigle();
    }

    protected virtual void CheckForWigle()
    {
        if (!CanWigleAgain)
        {
            return;
        }

        if (Game.Settings.ColaAmount <= 0)
        {
            return;
        }

        if (!ColaButton.interactable)
        {
            return;
        }

        if (Game.Roots.ActionRoot.SpawnManager.GetActiveEnemiesCloseToPlayer() < MinEnemiesToWigle)
        {
            return;
        }

        Wigle();
    }

    private void Wigle()
    {
        BtnSequence.Kill();
        // Two 0.1 s steps repeated 6 times make a 1.2 s pulse.
        BtnSequence = DOTween.Sequence()
                      .Append(transform.DOScale(1.15f, 0.1f))
                      .Append(transform.DOScale(1f, 0.1f))
                      .SetLoops(6);

        CanWigleAgain = false;
        // The timer is created on Common and then moved to the Unscaled layer, so the cooldown is
        // counted on that layer.
        WigleTimer = Game.TimerManager.Start(WigleDelay, () => { CanWigleAgain = true; }, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Unscaled);
    }

}
