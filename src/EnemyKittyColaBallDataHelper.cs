/*
 * Holds the inspector list of cola-ball subtypes as base EnemyData. The data class fixes Type to
 * KittyColaBall and overrides CouldBeSpawned with a random roll that depends on how much cola the
 * player holds.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnemyKittyColaBallDataHelper : EnemyDataHelper
{
    [Header("EnemyKittyColaBall")]
    [SerializeField]
    private EnemyKittyColaBallData[] kittyColaBallSubtypeData;

    public override EnemyData[] GetData()
    {
        return kittyColaBallSubtypeData.Cast<EnemyData>().ToArray();
    }
}

[Serializable]
public class EnemyKittyColaBallData : EnemyData
{
    [Tooltip("Chance for Kitty Cola Ball bonus to spawn if Player has no Kitty Cola")]
    public int KittyColaBallChanceNoColas = 40;

	[Tooltip("Chance for Kitty Cola Ball bonus to spawn if Player has at least one Kitty Cola")]
	public int KittyColaBallChanceIfHasSome = 12;

    private EnemyKittyColaBallData()
    {
        Type = EnemyType.KittyColaBall;
    }

    /// <summary>
    /// With 5 or more colas it never spawns. Otherwise it rolls 0..100 inclusive, because the int
    /// Random.Range excludes 101. At 0 colas it spawns when the roll is at most 40, that is 41 of
    /// 101 values, about 40.6%. At 1 to 4 colas it spawns when the roll is at most 12, 13 of 101
    /// values, about 12.9%.
    /// </summary>
    public override bool CouldBeSpawned()
	{
        if (Game.Settings.ColaAmount < 5)
        {
            int randomChanse;
            if (Game.Settings.ColaAmount == 0)
            {
                randomChanse = UnityEngine.Random.Range(0, 101);
                if (randomChanse > KittyColaBallChanceNoColas)
                {
                    return false;
                }
            }
            else
            {
                randomChanse = UnityEngine.Random.Range(0, 101);
                if (randomChanse > KittyColaBallChanceIfHasSome)
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }        
        
        return true;
    }
}
