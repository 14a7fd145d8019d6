using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BackSwapper : MonoBehaviour
{
    [SerializeField]
    private List<SpriteRenderer> renderers;
    [SerializeField]
    private Transform decorSprite;
    
    /// <summary>
    /// Each call lowers sorting order by one and FadeIn raises it back, so a fading background is
    /// drawn behind the one fading in.
    /// </summary>
    public virtual void FadeOut(float time = 3)
    {
        foreach (var renderer in renderers) {
            renderer.sortingOrder = renderer.sortingOrder-1;
            renderer.DOFade(0f, time);
        }
        // The decor grows by 3% over 70% of the fade time; with the default of 3 s that is 2.1 s.
        decorSprite.DOScale(1.03f, time * 0.7f);
    }
    
    public virtual void FadeIn(float time = 3)
    {
        foreach (var renderer in renderers) {
            renderer.sortingOrder = renderer.sortingOrder+1;
            renderer.DOFade(1f, time);
        }
        decorSprite.DOScale(1f, time * 0.7f);
    }

    public virtual void ActivateSpecials()
    {
        
    }
}
