/*
 * Holds the inspector list of charger subtypes as base EnemyData. EnemyChargerData adds the
 * vertical trigger range and the charge delay and fixes Type to Charger.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnemyChargerDataHelper : EnemyDataHelper
{
    [Header("EnemyCharger")] [SerializeField] private EnemyChargerData[] chargerSubtypeData;

    public override EnemyData[] GetData()
    {
        return chargerSubtypeData.Cast<EnemyData>().ToArray();
    }
}

[Serializable]
public class EnemyChargerData : EnemyData
{
    /// <summary>
    /// Compared with vertical distance to Kitty only, in EnemyCharger.InternalUpdate.
    /// </summary>
    public float ChargeRange = 15f;
    public float ChargeTime = 3f;

    private EnemyChargerData()
    {
        Type = EnemyType.Charger;
    }
}
