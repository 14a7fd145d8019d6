/*
 * Runs a pickup-like enemy that never attacks: CanAttack always returns false and Attack does
 * nothing. On init it fades its own material copy in over 0.15 s and grows from 0.15 to full scale
 * over 0.3 s. When killed it grants one cola charge, capped at five, before the normal kill runs.
 */
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;

public class EnemyKittyColaBall : AEnemy
{
    private EnemyKittyColaBallData EnemyData => base.EnemyData as EnemyKittyColaBallData;
    private Material ownMaterial;

    protected override void InitEnemyData(EnemyData data)
    {
        var materialHolder = skeleton.gameObject.GetComponent<MeshRenderer>();
        if (materialHolder != null && materialHolder.sharedMaterial != null)
        {
            // The shared material is copied once before its alpha is set to 0, so one ball's fade-in
            // does not change other balls.
            if (ownMaterial == null)
                ownMaterial = materialHolder.sharedMaterial = new Material(materialHolder.sharedMaterial);
            materialHolder.sharedMaterial.color = materialHolder.sharedMaterial.color.WithAlpha(0);
            materialHolder.sharedMaterial.DOKill();
            materialHolder.sharedMaterial.DOFade(1, 0.15f);
        }

        transform.DOKill();
        // Snaps to 0.15 scale, then eases up to 1 with overshoot.
        transform.ScaleTo(0.15f);
        transform.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }

    protected override void InternalUpdate()
    {
        
    }

    protected override bool CanAttack()
    {
        
        return false;
    }

    public override void OnReturnedToPool()
    {
      
    }

    protected override void Attack()
    {
       
    }

    public override void Kill(bool ignoreDeathSound = false, bool ingnoreScore = false)
    {
        // Below the cap of 5 the count goes up and the new value is announced, the ultimate button
        // is enabled and a tracking event is sent. At 4 the count becomes 5; at 5 none of this
        // runs, but the kill still does.
        if (Game.Settings.ColaAmount < 5)
        {
            Game.Settings.ColaAmount++;
            Game.Events.ColaAmountChanged.Invoke(Game.Settings.ColaAmount);
            Game.Roots.ActionRoot.ActionUI.EnableUltimateButton();
            Game.Tracking.KittyColaEarned.Send();
        }
        
        base.Kill(ignoreDeathSound, ingnoreScore);
    }
}
