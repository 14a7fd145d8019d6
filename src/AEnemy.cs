/*
 * Base for pooled enemies. Init places the enemy at a random point inside the spawn box or at a
 * given position. When data is present, it sets score, health and the normal and slow speeds,
 * starts a looping step tween that keeps recomputing velocity, and subscribes UpdateEnemy to the
 * Enemy time-scale layer and the resume event. It calls the subclass InitEnemyData last, in every
 * case. Each tick, UpdateEnemy runs the subclass hooks, slows the enemy near Kitty, deals contact
 * damage and moves by velocity. TakeDamage and Kill end in DestroyEnemy, which returns the enemy
 * to the pool, spawns a kill particle and raises EnemyKilled.
 */
using System;
using System.Linq;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Base class for all enemies
/// </summary>
public abstract class AEnemy : APoolable
{
    #region COMMON_VARIABLES

    [Header("AEnemy")] [SerializeField] protected SkeletonAnimation skeleton;

    [SerializeField] private BoxCollider2D spawnBoxCollider2D;
    [SerializeField] private AnimationCurve stepCurve;
    [SerializeField] private float stepsDuration;
    /// <summary>
    /// Driven from 0 to 1 and looped by stepTween, then sampled through stepCurve, so speed rises
    /// and falls once per step of stepsDuration.
    /// </summary>
    private float stepState;
    private Tween stepTween;

    /// <summary>
    /// Using this speed multiplier allow to set significant value in Collisions tab of Game Setting,
    /// that was a conventional way to deal with speed multiplication.
    /// </summary>
    [SerializeField] private float speedDelta = 0.075f;

    /// <summary>
    /// Displacement per tick at time scale 1, equal to stepCurve(stepState) * speed * moveDir; it
    /// is rebuilt on each tween update and in SetDir.
    /// </summary>
    private Vector2 velocity;
    private float speed;
    private float slowSpeed;
    private Vector2 moveDir;
    protected int currentHealth;
    private EnemyData enemyData;
    private int score;

    #endregion COMMON_VARIABLES

    #region PROPERTIES

    public EnemyData EnemyData => enemyData;
    public int Health => currentHealth;
    public int KillingPoins => score;

    /// <summary>
    /// Set by UpdateEnemy just before Attack; OnGameResume uses it to drop enemies that had already
    /// begun attacking.
    /// </summary>
    public bool Attacked
    {
        get;
        set;
    }
    
    #endregion PROPERTIES

    #region INIT&UPDATE_METHODS

    public void Init(EnemyData data = null)
    {
        // The spawn collider's bounds give the random position, so the collider must be assigned.
        Init(spawnBoxCollider2D.bounds.RandomPoint("random"), data);
    }

    public void Init(Vector2 pos, EnemyData data = null)
    {
        Attacked = false;
        enemyData = data;
        transform.MoveTo(pos);
        transform.ScaleTo(Vector3.one);

        // With null data, the stats, the step tween and the listeners are all skipped; only the
        // subclass hook runs, and it decides what to do, for example by returning the enemy to the
        // pool.
        if (enemyData == null)
        {
            InitEnemyData(enemyData);
            return;
        }

        // Score is a multiple of ten; with MinScore 50 and MaxScore 120, the int Random.Range(5,
        // 12) gives 5..11, so the score is 50..110, and MaxScore itself is never reached.
        score = UnityEngine.Random.Range(enemyData.MinScore / 10, enemyData.MaxScore / 10) * 10;
        stepState = 0;
        currentHealth = enemyData.Health;
        moveDir = Vector2.down;
        // Two thirds of MovementSpeed, floored at MIN_SPEED: 0.3 gives 0.2, while 0.12 gives 0.08,
        // which is raised to 0.1. The value is raw, because SetSpeed applies speedDelta later.
        slowSpeed = Math.Max(enemyData.MovementSpeed / 3f * 2f, EnemyData.MIN_SPEED);
        SetSpeed(enemyData.MovementSpeed);

        velocity = stepCurve.Evaluate(stepState) * speed * moveDir;
        // Pooled instances are initialised again, so the previous tween is killed first; otherwise
        // two tweens would write stepState.
        stepTween?.Kill();
        stepTween = DOTween.To(() => stepState, x => stepState = x, 1, stepsDuration).SetLoops(-1).OnUpdate(
            () => { velocity = stepCurve.Evaluate(stepState) * speed * moveDir; });

        TimeScale.ListenUpdate(TimeScaleLayer.Enemy, UpdateEnemy);
        Events.ActionResume.Listen(OnGameResume);

        // Should be last, for overriding by child classes.
        InitEnemyData(enemyData);
    }

    protected void SetMoveAnimation(string animationName = "move")
    {
        var ani = skeleton.skeleton.data.FindAnimation(animationName);

        if (ani != null)
        {
            // Names missing from the skeleton are ignored; the track loops, and its start time is
            // taken from the animation's duration through RandomTo.
            skeleton.AnimationState.SetAnimation(0, ani, true).TrackTime = ani.duration.RandomTo();
        }
    }

    protected abstract void InitEnemyData(EnemyData data);

    private void UpdateEnemy(float timeScale)
    {
        InternalUpdate();

        // This runs after InternalUpdate and before Attack, so within 9 units it overrides a speed
        // that InternalUpdate set, while Attack in the same tick can still override it.
        if (AmICloseToPlayer())
        {
            SetSpeed(slowSpeed);
        }

        if (CanAttack())
        {
            Attacked = true;
            Attack();
        }

        TryToDealDamage();

        // The movement is scaled by the Enemy layer's time scale passed in, not by frame time.
        transform.MoveBy(velocity * timeScale);

        // Keeps tweens targeting this transform, such as barrier jumps or death scaling, at the
        // Enemy layer's current time scale.
        DOTween.TweensByTarget(transform, false)?.ForEach(t => { t.timeScale = TimeScale.GetScale(TimeScaleLayer.Enemy); });
    }

    protected abstract void InternalUpdate();
    protected abstract bool CanAttack();
    protected abstract void Attack();

    #endregion INIT&UPDATE_METHODS

    #region MOVEMENT

    public float GetSpeed()
    {
        return speed;
    }

    protected void SetSpeed(float speed)
    {
        // Only the stored speed changes; velocity picks it up at the next step-tween update or
        // SetDir call.
        this.speed = speed * speedDelta;
    }

    private void SetDir(Vector2 dir)
    {
        moveDir = dir;
        velocity = stepCurve.Evaluate(stepState) * speed * moveDir;
    }

    protected void SetDestination(Transform t)
    {
        // The direction is normalised, so only speed and the curve set the magnitude; velocity is
        // rebuilt at once.
        SetDir((t.position - transform.position).normalized);
    }
    #endregion

    #region  OTHER_METHODS

    public override void OnPop()
    {
        gameObject.SetActive(true);
        // Resets any offset the skeleton child picked up during an earlier use.
        skeleton.transform.LocalMoveTo(Vector3.zero);
        base.OnPop();
    }

    /// <summary>
    /// Try to deal damage to Kitty
    /// </summary>
    protected virtual void TryToDealDamage()
    {
        const float damageRadius = 1f;

        var distance = (transform.position - Roots.ActionRoot.Kitty.transform.position).magnitude;
        // Damage is called on every tick while Kitty is within 1 unit, not once per contact.
        if (distance < damageRadius)
        {
            Roots.ActionRoot.Kitty.TakeDamage(this);
        }
    }

    /// <summary>
    /// Removes current enemy from game after cross promo window **if attack animation is already triggered**
    /// </summary>
    protected void OnGameResume()
    {
        if (Attacked)
        {
            Roots.ActionRoot.SpawnManager.RemoveEnemy(this, false);
            ReturnToPool();
        }
    }

    /// <summary>
    /// Handle normal attack and broadcast enemy death event.
    /// </summary>
    public virtual void TakeDamage(GameObject other)
    {
        // Pre-decrement: at 1 health a single hit brings it to 0 and kills the enemy.
        if (--currentHealth <= 0)
        {
            Kill();
        }
    }

    /// <summary>
    /// Handle instant attack (by mega-meowmi), also death event is broadcasting.
    /// </summary>
    public virtual void Kill(bool ignoreDeathSound = false, bool ingnoreScore = false)
    {
        // When the skeleton data has a "death" animation, tracks are cleared, death plays at 1.5x,
        // and DestroyEnemy waits for it to complete; otherwise the enemy is destroyed at once.
        if (skeleton != null && skeleton.skeletonDataAsset.GetSkeletonData(false).Animations
                .FirstOrDefault(a => a.Name == "death") != null)
        {
            skeleton.state.Tracks.Clear(true);
            skeleton.state.AddAnimation(0, "death", false, 0);
            skeleton.state.TimeScale = 1.5f;
            skeleton.state.Tracks.Items[0].Complete += i => { DestroyEnemy(ingnoreScore); };
        }
        else
        {
            DestroyEnemy(ingnoreScore);
        }

        // The sound plays right away on both paths, before any death animation finishes.
        if (this.EnemyData.EnableDeathSound && !ignoreDeathSound)
        {
            AudioManager.PlaySound(this.EnemyData.DeathSound);
        }
    }

    protected void DestroyEnemy(bool ingnoreScore = false)
    {
        // The enemy goes back to the pool first; the particle still reads the transform's current
        // position.
        ReturnToPool();

        PoolManager.Pop<EnemyKillParticle>(ObjectPoolName.EnemyKillParticle)
            .Init(transform.position, this.EnemyData.DeathEffectColor);

        Events.EnemyKilled.Invoke(this, ingnoreScore);

        // Stops leftover tweens on the transform so they cannot move a pooled instance.
        DOTween.TweensByTarget(transform, false)?.ForEach(t => t.Kill());
    }

    /// <summary>
    /// Method checks whether the enemy reach player area or not, so we can decrease enemy's
    /// speed in order to gain players reaction time.
    /// </summary>
    private bool AmICloseToPlayer()
    {
        // The distance is full 2D/3D distance from Kitty, unlike the vertical-only attack checks
        // in subclasses.
        const float closePlayerAreaRadius = 9f;

        var distance = (transform.position - Roots.ActionRoot.Kitty.transform.position).magnitude;
        if (distance < closePlayerAreaRadius)
        {
            return true;
        }
        
        return false;
    }
    #endregion OTHER_METHODS
}
