using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools by name. A pool belongs to the root it was added with and is forgotten when that
/// root unloads.
/// </summary>
public class PoolManager
{
    private readonly Dictionary<ObjectPoolName, ObjectPool> pools = new Dictionary<ObjectPoolName, ObjectPool>();

    /// <summary>
    /// The pool's instances are parented to the container's object, or to the root's when no
    /// container is given. A pool added under a name already used replaces the old one.
    /// </summary>
    public void AddPool(ObjectPoolData data, RootBase root, Transform container)
    {
        var parent = container != null ? container.gameObject : root.gameObject;
        var pool = new ObjectPool(data, parent);
        pools[data.name] = pool;

        root.ListenRootUnloaded(() =>
        {
            // A pool that replaced this one under the same name stays.
            if (pools.TryGetValue(data.name, out var current) && current == pool)
            {
                pools.Remove(data.name);
            }
        });
    }

    public ObjectPool GetPool(ObjectPoolName name)
    {
        return pools[name];
    }

    public APoolable Pop(ObjectPoolName name)
    {
        return GetPool(name).Pop();
    }

    public T Pop<T>(ObjectPoolName name) where T : APoolable
    {
        return (T)Pop(name);
    }
}
