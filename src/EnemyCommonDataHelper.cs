/*
 * Holds the inspector list of common subtypes as base EnemyData. EnemyCommonData adds the shield
 * option, the shielded skin and the hit sound, and fixes Type to Common.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnemyCommonDataHelper : EnemyDataHelper
{
    [Header("EnemyCommon")] [SerializeField] private EnemyCommonData[] commonSubtypeData;

    public override EnemyData[] GetData()
    {
        return commonSubtypeData.Cast<EnemyData>().ToArray();
    }
}

[Serializable]
public class EnemyCommonData : EnemyData
{
    /// <summary>
    /// Chooses the starting skin in EnemyCommon and turns on the first-hit shield behaviour there.
    /// </summary>
    public bool UseShield;

    [ConditionalField("UseShield")] public string ShieldedSkinName;

    public AudioId ShieldHitSound = AudioId.Monster_Barrier_Hit;

    private EnemyCommonData()
    {
        Type = EnemyType.Common;
    }
}
