/*
 * Runs an enemy that breaks into several enemies when killed. On init it applies its skin, starts
 * the move animation and draws its children in advance. The child count comes from spawnAmount and
 * is at least one; each child is random EnemyData of spawnType and spawnSubType. It attacks once
 * it is within AttackRange of the kitty on the y axis, then switches to AttackSpeed and heads for
 * it. Kill stops it and spawns the stored children around its position.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Utils.ExtensionMethods;
using UnityEngine;

public class EnemySplitter : AEnemy {

    [Header("EnemySplitter")]
    private List<EnemyData> enemiesToSpawn;
    
    private EnemySplitterData EnemyData => base.EnemyData as EnemySplitterData;

    public override void OnReturnedToPool()
    {
        return;
    }

    protected override void InitEnemyData(EnemyData data)
    {
        if (data == null)
        {
            // Null data sends the enemy back to the pool before any setup.
            ReturnToPool();
            return;
        }
        
        skeleton.initialSkinName = EnemyData.SkinName;
        skeleton.skeleton.SetSkin(skeleton.initialSkinName);
        skeleton.Initialize(true);
        SetMoveAnimation("move");
        
        enemiesToSpawn = new List<EnemyData>();
        var enemiesToSpawnData = Game.Roots.ActionRoot.Data.GetEnemyDataByTypeAndSubType(EnemyData.spawnType, EnemyData.spawnSubType);
        // The child count is drawn once; Math.Max makes at least one pass.
        var amount = Math.Max(EnemyData.spawnAmount.RandomTo(), 1);
        for (var i = 0; i < amount; ++i)
        {
            enemiesToSpawn.Add(enemiesToSpawnData.RandomData());
        }
    }

    protected override void InternalUpdate()
    {
        return;
    }

    protected override bool CanAttack()
    {
        // Only vertical distance counts. For example, a y gap of 2.5 with an AttackRange of 3
        // allows an attack, whatever the x gap.
        return Mathf.Abs(transform.position.y - Game.Roots.ActionRoot.Kitty.transform.position.y) <= EnemyData.AttackRange;
    }

    protected override void Attack()
    {
        SetSpeed(EnemyData.AttackSpeed);
        SetDestination(Game.Roots.ActionRoot.Kitty.transform);
    }

    public override void Kill(bool ignoreDeathSound = false, bool ingnoreScore = false)
    {
        SetSpeed(0);
        
        var pos = transform.localPosition.ToV2FromXY();
        // Children appear after 0.5 s, each moved by up to spreadingCoefficient on each axis from
        // the splitter's local position.
        Game.Roots.ActionRoot.SpawnManager.SpawnEnemyRandomizedPos(enemiesToSpawn, 0.5f, pos, EnemyData.spreadingCoefficient);
        
        base.Kill(ignoreDeathSound, ingnoreScore);
    }
}
