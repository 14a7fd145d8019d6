/*
 * Full-screen splash used around scene switches. FadeIn shows it and turns it opaque in 0.07 s,
 * while FadeOut waits 0.3 s, fades over 0.4 s, then hides the object. Both invoke the optional
 * callback when their tween finishes.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.Utils.ExtensionMethods;


public class SwitchSceneScreen : ExtendedBehaviour
{
    [SerializeField] private Image splashImage;

    private Tween anim;

    private void Awake()
    {
        splashImage.color = splashImage.color.WithAlpha(0); 
    }

    public void FadeIn(Action callBack = null) 
    {
        gameObject.SetActive(true);

        // Killing the previous tween stops a pending FadeOut completion from deactivating the
        // screen after a new FadeIn.
        anim.Kill();
        anim = splashImage.DOFade(1, 0.07f)
            .OnComplete(() => 
            {
                callBack?.Invoke();
            });
    }

    public void FadeOut(Action callBack = null)
    {
        anim.Kill();
        anim = splashImage.DOFade(0, 0.4f).SetDelay(0.3f)
            .OnComplete(() =>
            {
                callBack?.Invoke();
                gameObject.SetActive(false);
            });
    }
}
