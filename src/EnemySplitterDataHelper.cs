using System;
using System.Linq;
using UnityEngine;

public class EnemySplitterDataHelper : EnemyDataHelper
{
    [Header("EnemySplitter")] [SerializeField]
    private EnemySplitterData[] splitterSubtypeData;

    public override EnemyData[] GetData()
    {
        // Upcasts the serialized splitter entries to the base data type.
        return splitterSubtypeData.Cast<EnemyData>().ToArray();
    }
}

[Serializable]
public class EnemySplitterData : EnemyData
{
    /// <summary>
    /// Defines what type of enemy should be spawned.
    /// </summary>
    [SerializeField] public EnemyType spawnType;

    /// <summary>
    /// Defines what subtype of enemy should be spawned.
    /// </summary>
    [SerializeField] public EnemySubtype spawnSubType;

    /// <summary>
    /// Number of spawnable enemies in battle.
    /// </summary>
    [SerializeField] [Range(1, 4)] public int spawnAmount;

    /// <summary>
    /// Affects how far new spawned enemies can be each other.
    /// </summary>
    [SerializeField] public float spreadingCoefficient = 1f;

    /// <summary>
    /// Forces Type to Splitter; spawnType, spawnSubType and spawnAmount (1..4) describe the enemies
    /// it produces.
    /// </summary>
    private EnemySplitterData()
    {
        Type = EnemyType.Splitter;
    }
}
