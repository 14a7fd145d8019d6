/*
 * Holds the inspector list of flyer subtypes as base EnemyData. EnemyFlyerData adds DazingTime and
 * fixes Type to Flyer.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnemyFlyerDataHelper : EnemyDataHelper
{
    [Header("EnemyFlyer")] [SerializeField] private EnemyFlyerData[] flyerSubtypeData;

    public override EnemyData[] GetData()
    {
        return flyerSubtypeData.Cast<EnemyData>().ToArray();
    }
}

[Serializable]
public class EnemyFlyerData : EnemyData
{
    public float DazingTime;

    private EnemyFlyerData()
    {
        Type = EnemyType.Flyer;
    }
}
