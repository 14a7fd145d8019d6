/*
 * Holds the inspector list of destroyer subtypes as base EnemyData. EnemyDestroyerData adds charge
 * and attack timings and sounds, and fixes Type to Destroyer.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnemyDestroyerDataHelper : EnemyDataHelper
{
    [Header("EnemyDestroyer")] [SerializeField] private EnemyDestroyerData[] destroyerSubtypeData;

    public override EnemyData[] GetData()
    {
        return destroyerSubtypeData.Cast<EnemyData>().ToArray();
    }
}

[Serializable]
public class EnemyDestroyerData : EnemyData
{
    /// <summary>
    /// Used as the delay before Shoot and, halved, as the rotation time toward Kitty.
    /// </summary>
    public float ChargeDuration;
    public AudioId ChargeSound;
    public float AttackDuration;
    public AudioId AttackSound;

    private EnemyDestroyerData()
    {
        Type = EnemyType.Destroyer;
    }
}
