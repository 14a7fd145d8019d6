/*
 * Serializable pool description: the pool name, the prefab to clone and the number of instances
 * made up front.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectPoolData
{
    public ObjectPoolName name;
    public APoolable prefab;
    public int initialCapacity;

    public ObjectPoolData()
    {
    }

    public ObjectPoolData(ObjectPoolName name, APoolable prefab, int initialCapacity)
    {
        this.name = name;
        this.prefab = prefab;
        this.initialCapacity = initialCapacity;
    }
}
