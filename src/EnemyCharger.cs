/*
 * Enemy that charges. While descending, once its vertical distance to Kitty is within ChargeRange,
 * it sets speed to 0 and starts a ChargeTime timer that later switches it to AttackSpeed. Within
 * AttackRange, Attack runs each tick, setting AttackSpeed and steering toward Kitty. The timer is
 * stopped when the enemy returns to the pool.
 */
using UnityEngine;
using Spine.Unity;
using Assets.Scripts.Utils.ExtensionMethods;

public class EnemyCharger : AEnemy
{
    #region COMMON_VARIABLES

    [Header("EnemyCharger")] [SerializeField]
    private float stunOnSpawnDuration;

    private float cachedSpeed;
    private bool isCharged;
    private TimerManager.Timer chargeTimer;

    #endregion COMMON_VARIABLES

    #region PROPERTIES
    
    private EnemyChargerData EnemyData => base.EnemyData as EnemyChargerData;

    #endregion PROPERTIES

    #region INIT&UPDATE_METHODS

    public override void OnReturnedToPool()
    {
        TimerManager.Stop(chargeTimer);
    }
    
    protected override void InitEnemyData(EnemyData data)
    {
        if (data == null)
        {
            // Without data there is nothing to configure, so the instance goes straight back to
            // the pool.
            ReturnToPool();
            return;
        }

        isCharged = false;
        // The skin must be set before Initialize(true) rebuilds the skeleton.
        skeleton.initialSkinName = EnemyData.SkinName;
        skeleton.Initialize(true);
        SetMoveAnimation();
    }

    protected override void InternalUpdate()
    {
        if (!isCharged)
        {
            if (Mathf.Abs(transform.position.y - Roots.ActionRoot.Kitty.transform.position.y) <=
                EnemyData.ChargeRange)
            {
                isCharged = true;
                // Speed 0 holds only while farther than 9 units from Kitty, because UpdateEnemy
                // applies slowSpeed after InternalUpdate.
                SetSpeed(0);

                chargeTimer = TimerManager.Start(this.EnemyData.ChargeTime,
                    () => { SetSpeed(EnemyData.AttackSpeed); }, TimeScaleLayer.Common)
                    .SetLayer(TimeScaleLayer.Enemy);
            }
        }
    }

    protected override bool CanAttack()
    {
        // Only vertical distance counts, so horizontal offset never blocks the attack.
        return Mathf.Abs(transform.position.y - Roots.ActionRoot.Kitty.transform.position.y) <= EnemyData.AttackRange;
    }

    protected override void Attack()
    {
        SetSpeed(EnemyData.AttackSpeed);
        SetDestination(Roots.ActionRoot.Kitty.transform);
    }

    #endregion INIT&UPDATE_METHODS
}
