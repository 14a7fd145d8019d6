using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Listeners of a signal: each delegate is kept once, in the order of listening. A listener whose
/// target is a destroyed Unity object is dropped; one whose target is a component on an inactive
/// object is skipped, so pooled objects keep their listeners while they wait in the pool.
/// </summary>
public abstract class SignalBase<TAction> where TAction : Delegate
{
    private readonly List<TAction> listeners = new List<TAction>();

    public bool HasListeners
    {
        get
        {
            listeners.RemoveAll(IsDestroyed);
            return listeners.Count > 0;
        }
    }

    public void Listen(TAction action)
    {
        // A pooled enemy listens again on every spawn, so the same delegate is not added twice.
        if (!listeners.Contains(action))
        {
            listeners.Add(action);
        }
    }

    /// <summary>
    /// Goes over a copy, so a listener may start listening or be dropped during the call.
    /// </summary>
    protected void InvokeEach(Action<TAction> call)
    {
        foreach (var listener in listeners.ToArray())
        {
            if (IsDestroyed(listener))
            {
                listeners.Remove(listener);
                continue;
            }

            var component = listener.Target as Component;
            if (component != null && !component.gameObject.activeInHierarchy)
            {
                continue;
            }

            call(listener);
        }
    }

    private static bool IsDestroyed(TAction listener)
    {
        // A destroyed Unity object compares equal to null while the reference itself is kept.
        var unityObject = listener.Target as Object;
        return !ReferenceEquals(unityObject, null) && unityObject == null;
    }
}

public class Signal : SignalBase<Action>
{
    public void Invoke()
    {
        InvokeEach(listener => listener());
    }
}

public class Signal<T> : SignalBase<Action<T>>
{
    public void Invoke(T value)
    {
        InvokeEach(listener => listener(value));
    }
}

public class Signal<T1, T2> : SignalBase<Action<T1, T2>>
{
    public void Invoke(T1 value1, T2 value2)
    {
        InvokeEach(listener => listener(value1, value2));
    }
}
