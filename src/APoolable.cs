/*
 * Base for pooled behaviours. ReturnToPool flags the object pooled, then pushes it to its pool or
 * destroys it when no pool is set, and calls the OnReturnedToPool hook. OnPop clears the flag.
 */
using UnityEngine;

public abstract class APoolable : ExtendedBehaviour
{
    public ObjectPool Pool
    {
        get;
        set;
    }
    protected bool isPooled = false;
    public bool IsPooled
    {
        get => isPooled;
    }

    public virtual void OnPop()
    {
        isPooled = false;
    }

    public void ReturnToPool()
    {
        isPooled = true;
        if (Pool != null)
        {
            Pool.Push(this);
        }
        else
        {
            Destroy(gameObject);
        }
        OnReturnedToPool();
    }

    public abstract void OnReturnedToPool();

    void OnDestroy()
    {
        // When ReturnToPool itself destroyed the object, the flag is already set, so it is not
        // returned twice.
        if (!isPooled)
		{
            ReturnToPool();
		}
    }
}
