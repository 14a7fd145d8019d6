using System;
using System.Collections.Generic;

/// <summary>
/// The root behaviour of a scene. The next state change unloads it and runs what was handed to
/// ListenRootUnloaded.
/// </summary>
public class RootBase : ExtendedBehaviour
{
    private readonly List<Action> unloadListeners = new List<Action>();

    /// <summary>
    /// Subclasses declare their own Awake and call this one by hand.
    /// </summary>
    protected void Awake()
    {
        Game.StateManager.CurrentRoot = this;
    }

    public void ListenRootUnloaded(Action action)
    {
        unloadListeners.Add(action);
    }

    public virtual void Unload()
    {
        var listeners = unloadListeners.ToArray();
        unloadListeners.Clear();
        foreach (var listener in listeners)
        {
            listener();
        }
    }
}
