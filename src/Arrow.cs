/*
 * Moves a pooled arrow. Initialize places it and hooks UpdateArrow into the Common time-scale
 * layer, and after Fire it moves by velocity times the layer's scale on each update. Trigger
 * contacts damage each enemy at most once per flight and record the ones whose health falls to
 * zero. When the arrow returns to the pool, those kills are checked against KillsForCombo and may
 * raise the Combo event. The dead-zone tag or a barrier returns the arrow to the pool.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;

public class Arrow : APoolable
{
    [SerializeField]
    private float speed;

    [SerializeField]
    private Transform model;

    [SerializeField]
    private TrailRenderer trail;
    
    private Vector2 velocity;
    private bool isFlying;

    private List<ComboData> killedEnemies = new List<ComboData>();
    /// <summary>
    /// Enemies already damaged on this flight, so that repeated trigger callbacks do not hit them
    /// again.
    /// </summary>
    private List<AEnemy> hitEnemies = new List<AEnemy>();

    public void Initialize(Vector2 pos, Vector2 dir) {
        Follow(pos, dir);
        
        model
            .DOLocalMoveY(-.3f, .2f);
        
        velocity = Vector2.zero;
        isFlying = false;
        trail.Clear();

        Game.TimeScale.ListenUpdate(TimeScaleLayer.Common, UpdateArrow);
    }

    public void Follow(Vector2 pos, Vector2 dir) {
        transform.MoveTo(pos);
        transform.RotateZ(dir.ToAngle360(Vector2.up));
    }

    public void Fire(Vector2 dir) {
        velocity = speed * dir;
        isFlying = true;
    }

    public void Stop() {
        isFlying = false;
        trail.Clear();
    }

    public void RotateAndDestroy() {
        if (!IsPooled)
        {
            Stop();
            transform.DOKill();
            
            // The target is the current angle minus 180. Two incremental loops of 0.125 s
            // therefore spin the arrow a full turn in 0.25 s.
            Vector3 target = transform.rotation.eulerAngles.WithZ(transform.rotation.eulerAngles.z - 180);

            transform
                .DORotate(target, .125f, RotateMode.FastBeyond360)
                .SetLoops(2, LoopType.Incremental)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    // The arrow may already have been returned to the pool by a hit or by the dead
                    // zone during the spin, so it must not be returned twice.
                    if (!IsPooled)
                    {
                        ReturnToPool();
                    }
                });
        }
    }

    private void UpdateArrow(float timeScale) {
        if (isFlying) {
            transform.MoveBy(velocity * timeScale);
        }
    }
    
    public override void OnPop()
    {
        gameObject.SetActive(true);
        model.LocalMoveTo(Vector3.zero);
        isPooled = false;

        // Uses a fresh list instead of Clear because the previous list was passed to the Combo
        // event, and ComboElement keeps that reference.
        killedEnemies = new List<ComboData>();
        hitEnemies.Clear();
        base.OnPop();
    }

    public override void OnReturnedToPool()
    {
        Stop();
        CheckCombos();
    }

    void CheckCombos()
    {
        if (Game.Roots.ActionRoot == null || Game.Roots.ActionRoot.Data == null) {
            return;
        }
        // KillsForCombo is a float, so a value of 3 requires three or more kills.
        if (killedEnemies.Count >= Game.Roots.ActionRoot.Data.KillsForCombo) {
            Game.Events.Combo.Invoke(killedEnemies, true);
        }
    }
    
    /// <summary>
    /// Stay is handled as well as Enter, so a collider already touched before Fire still counts
    /// once the arrow is flying.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        CheckHit(other);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        CheckHit(other);
    }

    private void CheckHit(Collider2D other)
    {
        if (!isFlying)
        {
            return;
        }

        if (isPooled)
        {
            return;
        }
        
        if (other.tag == "Arrows dead zone") {
            ReturnToPool();
        }

        if (other.tag == "Enemy") {
            HitEnemy(other.GetComponent<AEnemy>());
        }
    }
    
    private void HitEnemy(AEnemy enemy)
    {
        if (hitEnemies.Contains(enemy))
        {
            return;
        }
        
        hitEnemies.Add(enemy);
        enemy.TakeDamage(gameObject);
        // Records every enemy left at zero health after this hit, with its position and score, for
        // the combo popup.
        if (enemy.Health <= 0)
        {
            killedEnemies.Add(new ComboData {
                Position = enemy.transform.position,
                Score = enemy.KillingPoins,
                Enemy = enemy
            });
        }


        // Barriers stop the arrow. Other enemies are pierced, and the arrow keeps flying.
        if (enemy is EnemyBarrier && !IsPooled)
        {
            ReturnToPool();
        }
    }
}
