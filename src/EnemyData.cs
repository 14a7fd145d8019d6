/*
 * Serializable stats for one enemy subtype. Subclass constructors fix Type, and CouldBeSpawned
 * defaults to allowing a spawn. The pair classes group a type with a subtype or a quality with a
 * count. RandomData picks one entry from a list.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Utils.ExtensionMethods;
using UnityEngine;

[Serializable]
public class EnemyData
{
    /// <summary>
    /// Cannot be slower than MIN_SPEED
    /// </summary>
    [HideInInspector] public const float MIN_SPEED = 0.1f;
    public EnemyType Type;
    public EnemySubtype Subtype;
    public EnemyQuality Quality;
    /// <summary>
    /// AEnemy rounds these to tens and never reaches MaxScore itself.
    /// </summary>
    public int MinScore;
    public int MaxScore;
    public int Health;
    public string SkinName;
    public Color DeathEffectColor;
    public bool EnableSpawnSound;
    public AudioId SpawnSound;
    public bool EnableDeathSound = true;
    public AudioId DeathSound = AudioId.Monster_Death_Default;
    public bool ImmuneToRenlaniaAttack;
    public float AttackRange = 1f;
    public float AttackSpeed = 0.5f;
	/// <summary>
	/// A raw value that AEnemy multiplies by speedDelta; the slow speed is two thirds of it,
	/// floored at MIN_SPEED.
	/// </summary>
	public float MovementSpeed = 0.1f;

	public virtual bool CouldBeSpawned()
	{
		return true;
	}
}

[Serializable]
public class EnemyQualityPare
{
    public EnemyQuality Quality;
    public int Count;
}

/// <summary>
/// Common data structure for spawn manager, that should contains
/// an enemy type and an enemy subtype.
/// </summary>
[Serializable]
public class EnemyTypePare
{
    public EnemyType Type;
    public EnemySubtype Subtype;
}

public static class EnemyDataEx
{
    public static EnemyData RandomData(this List<EnemyData> dataList)
    {
        // An empty list logs an error and yields null, which AEnemy.Init accepts and passes on as
        // null data.
        if (dataList.Count == 0)
        {
            Debug.Log("<color=red>ERROR:</color> Random Enemy data was requested, but list has no elements. Return NULL.");
            return null;
        }

        return dataList[dataList.Count.RandomTo()];
    }
}
