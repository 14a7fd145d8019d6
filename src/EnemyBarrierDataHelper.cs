/*
 * Holds the inspector list of barrier subtypes and returns it as base EnemyData. EnemyBarrierData
 * sets Type to Barrier and adds the jump values EnemyBarrier uses.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnemyBarrierDataHelper : EnemyDataHelper
{
    [Header("EnemyBarrier")] [SerializeField] private EnemyBarrierData[] barrierSubtypeData;

    public override EnemyData[] GetData()
    {
        return barrierSubtypeData.Cast<EnemyData>().ToArray();
    }
}

[Serializable]
public class EnemyBarrierData : EnemyData
{
    /// <summary>
    /// A uniform scale applied to enemies inside a barrier; 1.15 makes them 15% larger.
    /// </summary>
    public float JumpScale = 1.15f;
    public float JumpDuration = 1.25f;

    private EnemyBarrierData()
    {
        Type = EnemyType.Barrier;
    }
}
