/*
 * Basic walking enemy with an optional shield. With UseShield it starts in the shielded skin. The
 * first hit at full health plays the shield animation, effect and sound, and deflects an arrow.
 * When that animation completes, the normal skin and move animation return. Every hit, shielded or
 * not, still costs one health.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
 using Assets.Scripts.Utils.ExtensionMethods;
 using Spine;

public class EnemyCommon : AEnemy
{
    [SerializeField] private ParticleSystem shieldEffect;
    
    #region PROPERTIES

    private EnemyCommonData EnemyData => base.EnemyData as EnemyCommonData;
    #endregion
    
    #region INIT&UPDATE_METHODS
    public override void OnReturnedToPool()
    {
    }
    
    protected override void InitEnemyData(EnemyData initData)
    {
        if (initData == null)
        {
            // Without data the instance returns to the pool, just as EnemyCharger does.
            ReturnToPool();
            return;
        }

        skeleton.initialSkinName = EnemyData.UseShield ? EnemyData.ShieldedSkinName : EnemyData.SkinName;
        skeleton.skeleton.SetSkin(skeleton.initialSkinName);
        skeleton.Initialize(true);
        // Stops any shield effect still playing from an earlier use.
        shieldEffect.Stop();

        SetMoveAnimation();
    }

    protected override void InternalUpdate()
    {

    }
    #endregion
    
    #region OTHER_METHODS
    public override void TakeDamage(GameObject other)
    {
        // Full health marks the first hit: with Health 2, hit one shows the shield and goes 2 to
        // 1, and hit two kills; with Health 1 the shield plays and the enemy dies in the same
        // call.
        if (EnemyData.UseShield && currentHealth == EnemyData.Health)
        {
            skeleton.state.Tracks.Clear(true);
            skeleton.state.AddAnimation(0, "death", false, 0f);
            skeleton.state.Tracks.Items[0].Complete += entry =>
            {
                skeleton.state.AddAnimation(0, "move", true, 0f);
                skeleton.initialSkinName = EnemyData.SkinName;
                skeleton.Initialize(true);
            };

            var arrow = other.GetComponent<Arrow>();
            if (arrow != null)
            {
                // Only arrow projectiles are redirected; other attackers just take the shield
                // effects.
                arrow.RotateAndDestroy();
            }

            shieldEffect.Play();
            AudioManager.PlaySound(EnemyData.ShieldHitSound);
        }
        
        if (--currentHealth <= 0)
        {
            Kill();
        }
    }
    #endregion OTHER_METHODS
    
    protected override bool CanAttack()
    {
        // Vertical distance only; once in range Attack runs every tick and re-aims at Kitty.
        return Mathf.Abs(transform.position.y - Roots.ActionRoot.Kitty.transform.position.y) <= EnemyData.AttackRange;
    }
    
    protected override void Attack()
    {
        SetSpeed(EnemyData.AttackSpeed);
        SetDestination(Roots.ActionRoot.Kitty.transform);
    }
}
