/*
 * Runs a flying enemy that arrives dazed. On init it fades its own material in, shrinks from 1.7
 * to normal size and applies the skin from its data. It then enters a stun in which its speed is 0
 * and CanAttack returns false. A DazingTime timer calls BackFromStun, which restores the movement
 * speed so that Attack can send it toward the kitty. Kill cancels that timer before the base kill
 * runs.
 */
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;

public class EnemyFlyer : AEnemy
{
    [Header("EnemyFlyer")] 
    private bool isInStun = true;
    private float cachedSpeed;
    private Material ownMaterial;
    
    /// <summary>
    /// Hides the base property with an `as` cast, which gives null if the assigned data is not
    /// EnemyFlyerData.
    /// </summary>
    private EnemyFlyerData EnemyData => base.EnemyData as EnemyFlyerData;

    public override void OnReturnedToPool()
    {
        
    }

    protected override void InternalUpdate()
    {
        
    }

    public void BackFromStun()
    {
        isInStun = false;
        SetSpeed(EnemyData.MovementSpeed);
    }

    protected override bool CanAttack()
    {
        return !isInStun;
    }

    protected override void Attack()
    {
        SetDestination(Game.Roots.ActionRoot.Kitty.transform);
    }

    protected override void InitEnemyData(EnemyData data)
    {
        // With no data the enemy goes straight back to the pool and no setup runs.
        if (data == null)
        {
            ReturnToPool();
            return;
        }
        
        var materialHolder = skeleton.gameObject.GetComponent<MeshRenderer>();
        if (materialHolder != null && materialHolder.sharedMaterial != null)
        {
            // Each flyer gets its own material copy, once, before fading, so a fade on one instance
            // never touches the shared asset used by others.
            if (ownMaterial == null)
                ownMaterial = materialHolder.sharedMaterial = new Material(materialHolder.sharedMaterial);
            materialHolder.sharedMaterial.color = materialHolder.sharedMaterial.color.WithAlpha(0);
            // Stops any fade still running on this material from an earlier use of this pooled
            // instance before the new 0.3 s fade starts.
            materialHolder.sharedMaterial.DOKill();
            materialHolder.sharedMaterial.DOFade(1, 0.3f);
        }
        
        transform.DOKill();
        // The enemy snaps to 1.7 scale, then eases to 1 over 0.7 s with OutBack overshoot.
        transform.ScaleTo(1.7f);
        transform.DOScale(1, 0.7f).SetEase(Ease.OutBack);

        skeleton.initialSkinName = EnemyData.SkinName;
        skeleton.Initialize(true);
        Stun();
    }

    void Stun()
    {
        isInStun = true;
        // Clearing the tracks drops queued animations. The stun loop plays now and the move loop
        // is queued to start after DazingTime, which matches the timer below.
        skeleton.state.Tracks.Clear();
        skeleton.state.AddAnimation(0, "stun", true, 0);
        skeleton.state.AddAnimation(0, "move", true, EnemyData.DazingTime);
        SetSpeed(0);
        Game.TimerManager.Start(EnemyData.DazingTime, BackFromStun);
    }

    public override void Kill(bool ignoreDeathSound = false, bool ingnoreScore = false)
    {
        // Cancels the pending BackFromStun so a killed flyer is not given speed again later.
        Game.TimerManager.Stop(BackFromStun);
        base.Kill(ignoreDeathSound, ingnoreScore);
    }
}
