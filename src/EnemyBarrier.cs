/*
 * Enemy that walks with the shared step movement but never attacks. Its trigger collider acts on
 * other, non-barrier enemies. On init it fades its own material in from alpha 0 and pops its scale
 * up from 0.7 x 0.3. While a non-barrier enemy stays inside the trigger and is not tweening, the
 * barrier scales it to JumpScale and tweens it 5 units down over JumpDuration. On exit it scales
 * the enemy back to 1; on entry it moves the enemy to z -1 and kills its transform tweens.
 */
using System;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;
using Assets.Scripts.Utils.ExtensionMethods;
using Color = UnityEngine.Color;

public class EnemyBarrier : AEnemy
{
    #region PROPERTIES

    /// <summary>
    /// Returns null when the base data is not barrier data, so the trigger code needs barrier data
    /// set by Init.
    /// </summary>
    private EnemyBarrierData EnemyData => base.EnemyData as EnemyBarrierData;

    #endregion PROPERTIES

    private Material ownMaterial;

    #region INIT&UPDATE_METHODS

    protected override void InitEnemyData(EnemyData data)
    {
        var materialHolder = skeleton.gameObject.GetComponent<MeshRenderer>();
        if (materialHolder != null && materialHolder.sharedMaterial != null)
        {
            // The material is copied once per instance so the fade-in changes only this barrier and
            // not others that share the material.
            if (ownMaterial == null)
                ownMaterial = materialHolder.sharedMaterial = new Material(materialHolder.sharedMaterial);
            // Alpha goes to 0 before a 0.3 fade to 1; DOKill drops a fade still running from an
            // earlier use.
            materialHolder.sharedMaterial.color = materialHolder.sharedMaterial.color.WithAlpha(0);
            materialHolder.sharedMaterial.DOKill();
            materialHolder.sharedMaterial.DOFade(1, 0.3f);
        }

        // Clears scale tweens from an earlier use before restarting from 0.3 Y and 0.7 X, which
        // spring back to 1.
        transform.DOKill();
        
        transform.ScaleYTo(0.3f);
        transform.DOScaleY(1f, 0.5f).SetEase(Ease.OutBack);
        transform.ScaleXTo(0.7f);
        transform.DOScaleX(1f, 0.3f).SetEase(Ease.Linear);
    }
    
    protected override void InternalUpdate()
    {
        
    }

    protected override bool CanAttack()
    {
        // The barrier never attacks, so Attacked stays false and OnGameResume never removes it.
        return false;
    }

    public override void OnReturnedToPool()
    {
        
    }
    
    protected override void Attack()
    {
    }
    #endregion INIT&UPDATE_METHODS

    #region OTHER_METHODS

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            var res = other.gameObject.GetComponent<AEnemy>();
            if (!(res is EnemyBarrier))
            {
                // Other barriers are skipped by the type check; killing the entering enemy's
                // tweens also cancels any jump or scale left from another barrier.
                other.transform.position = other.transform.position.WithZ(-1);
                other.transform.DOKill(false);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            var res = other.gameObject.GetComponent<AEnemy>();
            // The jump starts only when the enemy is not already at jump scale and has no tweens
            // on its transform, so it does not restart on every stay callback.
            if (!(res is EnemyBarrier)
                && other.transform.localScale != EnemyData.JumpScale * Vector3.one
                && !DOTween.IsTweening(other.transform, false))
            {
                other.transform.DOScale(EnemyData.JumpScale * Vector3.one, 0.3f).SetEase(Ease.OutBack);
                other.transform.DOMoveY(other.transform.position.y - 5f, EnemyData.JumpDuration);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            var res = other.gameObject.GetComponent<AEnemy>();
            if (!(res is EnemyBarrier))
            {
                // The scale returns to 1 over 0.6, twice the jump's scale-up time.
                other.transform.DOScale(1f * Vector3.one, 0.6f).SetEase(Ease.OutBack);
            }
        }
    }

    #endregion OTHER_METHODS
}
