/*
 * Animates the main menu. The play button squashes and stretches on an endless yoyo loop, and the
 * gear click toggles a set of extra buttons that fade, rotate and scale in or out with a staggered
 * delay. Opening any popup hides the gear buttons. isGearButtonsShown records the last requested
 * state and decides what the next gear click does.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuAnimationController : MonoBehaviour {
    [SerializeField]
    private Button playButton;
    [SerializeField]
    private List<Image> gearButtons;

    private bool isGearButtonsShown;

    private void Awake() {
        playButton.DOKill();
        // Scales to 0.97 by 1.03 over 0.5 s and back, forever, because -1 loops means infinite.
        playButton.transform.DOScale(new Vector3(0.97f, 1.03f), 0.5f)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.InOutQuad);

        SetupGearButtons();

        Game.UiManager.OnPopupOpen.Listen(OnPopupOpen);
    }

    private void OnPopupOpen(PopupId popup) {
        HideGearButtons();
    }

    public void OnGearClick() {
        if (isGearButtonsShown) {
            HideGearButtons();
        } else {
            ShowGearButtons();
        }
    }

    private void SetupGearButtons() {
        // The buttons start hidden, using the same alpha 0, -10 and 0.9 values that
        // HideGearButtons tweens to.
        isGearButtonsShown = false;

        foreach (var gearButton in gearButtons) {
            gearButton.color = gearButton.color.WithAlpha(0);
            gearButton.rectTransform.RotateZ(-10);
            gearButton.rectTransform.ScaleTo(0.9f);
        }
    }

    private void HideGearButtons() {
        isGearButtonsShown = false;

        for (int i = gearButtons.Count - 1; i >= 0; i--) {
            var gearButton = gearButtons[i];

            gearButton.DOKill();
            // The delay is 0.05 s times the list index in both directions. With three buttons,
            // index 0 starts at once and index 2 after 0.1 s, whatever order the loop visits them
            // in.
            gearButton.DOFade(0, 0.15f).SetDelay(0.05f * i);
            gearButton.rectTransform.DORotate(new Vector3(0, 0, -10), 0.15f).SetDelay(0.05f * i);
            gearButton.rectTransform.DOScale(0.9f, 0.15f)
                .SetDelay(0.05f * i)
                .SetEase(Ease.InBack);
        }
    }

    private void ShowGearButtons() {
        isGearButtonsShown = true;

        for (int i = 0; i < gearButtons.Count; i++) {
            var gearButton = gearButtons[i];

            gearButton.DOKill();
            gearButton.DOFade(1, 0.15f).SetDelay(0.05f * i);
            // OutBack overshoots slightly before settling on 0 rotation and scale 1, while hiding
            // uses InBack on the scale.
            gearButton.rectTransform.DORotate(Vector3.zero, 0.15f).SetDelay(0.05f * i).SetEase(Ease.OutBack);
            gearButton.rectTransform.DOScale(1, 0.15f)
                .SetDelay(0.05f * i)
                .SetEase(Ease.OutBack);
        }
    }
}
