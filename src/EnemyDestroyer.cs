/*
 * Enemy with a laser. Within AttackRange vertically, and only when not already shooting, it stops,
 * turns toward Kitty over half of ChargeDuration and plays the charge effects. After
 * ChargeDuration, Shoot fires the beam; after a further AttackDuration, DealDamage kills Kitty.
 * Both timer callbacks check isPooled, and Kill or a return to the pool stops the timers and
 * particles.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using Assets.Scripts.Utils.ExtensionMethods;

public class EnemyDestroyer : AEnemy
{
    [Header("EnemyDestroyer")] private bool isShooting = false;
    [SerializeField] private LaserBeamParticle particles;

    #region PROPERTIES

    private EnemyDestroyerData EnemyData => base.EnemyData as EnemyDestroyerData;

    #endregion PROPERTIES

    #region INIT&UPDATE_METHODS
    
    protected override void InitEnemyData(EnemyData data)
    {
        if (data == null)
        {
            // With null data it returns with nothing set up and stays out of the pool.
            return;
        }
        
        isShooting = false;
        // Clears the pooled flag so that this use's Shoot and DealDamage callbacks run.
        isPooled = false;
        SetMoveAnimation();
        transform.RotateZ(0);
        particles.Init();
    }

    public override void OnReturnedToPool()
    {
        TimerManager.Stop(Shoot);
        TimerManager.Stop(DealDamage);
        if (particles != null)
        {
            particles.StopAll();
            particles.Deactivate();
        }
    }

    protected override void InternalUpdate()
    {
    }

    protected override bool CanAttack()
    {
        return !isShooting
               && Mathf.Abs(transform.position.y - Roots.ActionRoot.Kitty.transform.position.y) <= EnemyData.AttackRange;
    }

    protected override void Attack()
    {
        isShooting = true;
        Attacked = true;
        // The enemy is still only while farther than 9 units from Kitty; nearer, UpdateEnemy
        // restores slowSpeed along the new direction.
        SetSpeed(0);
        SetDestination(Roots.ActionRoot.Kitty.transform);
        skeleton.AnimationState.SetAnimation(0, "fire", true);
        particles.Charging();
        AudioManager.PlaySound(EnemyData.ChargeSound);

        TimerManager.Start(this.EnemyData.ChargeDuration, Shoot, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Enemy);
        // Angle from straight down to Kitty; the rotation takes half the charge time, so it
        // finishes before Shoot.
        float finalAngle = (Roots.ActionRoot.Kitty.transform.position - transform.position).ToAngle360(Vector2.down);
        transform.DORotate(transform.rotation.eulerAngles.WithZ(finalAngle), this.EnemyData.ChargeDuration / 2f);
    }

    #endregion INIT&UPDATE_METHODS

    #region OTHER_METHODS

    private void Shoot()
    {
        if (isPooled)
        {
            return;
        }

        AudioManager.PlaySound(EnemyData.AttackSound);
        skeleton.AnimationState.SetAnimation(0, "charge", true);
        particles.Shoot(this.EnemyData.AttackDuration);
        
        TimerManager.Start(this.EnemyData.AttackDuration, DealDamage, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Enemy);
    }

    private void DealDamage()
    {
        if (isPooled)
        {
            return;
        }

        // Clearing isShooting lets CanAttack start another cycle if the enemy survives.
        isShooting = false;
        particles.StopAll();
        Roots.ActionRoot.Kitty.Kill(this);
    }

    public override void Kill(bool ignoreDeathSound = false, bool ingnoreScore = false)
    {
        TimerManager.Stop(Shoot);
        TimerManager.Stop(DealDamage);
        particles.StopAll();
        particles.Deactivate();
		// An instance already back in the pool skips the death animation, sound and EnemyKilled
		// event.
		if (!isPooled)
			base.Kill(ignoreDeathSound, ingnoreScore);
    }
        

    #endregion OTHER_METHODS
}
