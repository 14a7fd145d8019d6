/*
 * Maps between EnemyType and ObjectPoolName in both directions, so that the spawner can pick the
 * pool an enemy is popped from. The two switches pair the same seven values and have to be kept in
 * step.
 */
using UnityEngine;

public static class EnemyTypeEx
{
    public static ObjectPoolName ToPoolName(this EnemyType type)
    {
        switch (type)
        {
            case EnemyType.Common:
                return ObjectPoolName.EnemyCommon;
            case EnemyType.Charger:
                return ObjectPoolName.EnemyCharger;
            case EnemyType.Destroyer:
                return ObjectPoolName.EnemyDestroyer;
            case EnemyType.Flyer:
                return ObjectPoolName.EnemyFlyer;
            case EnemyType.Barrier:
                return  ObjectPoolName.EnemyBarrier;
            case EnemyType.Splitter:
                return ObjectPoolName.EnemySplitter;
            case EnemyType.KittyColaBall:
                return ObjectPoolName.KittyColaBall;
            // Any type without a case falls back to the common-enemy pool, so a new type missing
            // here would spawn as a common enemy without an error.
            default:
                return ObjectPoolName.EnemyCommon;
        }
    }
    
    public static EnemyType ToEnemyType(this ObjectPoolName type)
    {
        switch (type)
        {
            case ObjectPoolName.EnemyCommon:
                return EnemyType.Common;
            case ObjectPoolName.EnemyCharger:
                return EnemyType.Charger;
            case ObjectPoolName.EnemyDestroyer:
                return EnemyType.Destroyer;
            case ObjectPoolName.EnemyBarrier:
                return  EnemyType.Barrier;
            case ObjectPoolName.EnemyFlyer:
                return EnemyType.Flyer;
            case ObjectPoolName.EnemySplitter:
                return EnemyType.Splitter;
            case ObjectPoolName.KittyColaBall:
                return EnemyType.KittyColaBall;
            // Any pool name without a case, such as a non-enemy pool, maps back to Common.
            default:
                return EnemyType.Common;
        }
    }
}
