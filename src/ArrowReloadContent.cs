/*
 * A tutorial step that shows itself after startStepDelay and then loops an animation on its own
 * copy of the arrow image's material. In the loop, alpha blinks off, the slider resets, alpha
 * returns, the slider refills over the kitty's shoot cooldown, and then the parent pulses.
 * Releasing the step turns the action UI's reloaded element back on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ArrowReloadContent : TutorialStepContent
{
    [SerializeField] private Image arrowReloadImage;
    [SerializeField] private Transform arrowReloadParent;

    private Sequence arrowReloadSeq;

    private void Awake()
    {
        canvasGroup.alpha = 0;
        actionButton.gameObject.SetActive(false);
        // Shows the step once startStepDelay passes on the Common timer layer, with no
        // enemy-distance check.
        Game.TimerManager.Start(startStepDelay, ShowContext, TimeScaleLayer.Common);
    }

    public override bool IsDisabled()
    {
        if (Game.Roots.ActionRoot.Data.disableArrowUI)
        {
            return true;
        }

        return false;
    }

    protected override void ShowContext()
    {
        base.ShowContext();
        
        // The copy keeps the _Alpha and _Slider changes off any other image sharing the original
        // material.
        arrowReloadImage.material = new Material(arrowReloadImage.material);
        arrowReloadImage.material.SetFloat("_Alpha", 1);
        arrowReloadImage.material.SetFloat("_Slider", 1);
        
        AnimateArrowReload();
    }

    public override void ReleaseGame()
    {
        base.ReleaseGame();
        
        Game.Roots.ActionRoot.ActionUI.ReloadedElement.SetActive(true);
    }

    private void AnimateArrowReload()
    {
        arrowReloadSeq.Kill();
        arrowReloadSeq = DOTween.Sequence().SetLoops(-1)
            .Append(arrowReloadImage.material.DOFloat(0, "_Alpha", 0.05f))
            .Append(arrowReloadImage.material.DOFloat(0, "_Slider", 0.01f))
            .Append(arrowReloadImage.material.DOFloat(1, "_Alpha", 0.01f))
            .Append(arrowReloadImage.material.DOFloat(1, "_Slider", Game.Roots.ActionRoot.Data.KittyShootCooldown).SetEase(Ease.InQuad))
            .Append(arrowReloadParent.DOScale(1.1f, 0.1f))
            .Append(arrowReloadParent.DOScale(1f, 0.2f));
    }

    private void OnDestroy()
    {
        // The endless sequence ends with the step.
        arrowReloadSeq.Kill();
    }
}
