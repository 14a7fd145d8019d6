using UnityEngine;

/// <summary>
/// Short names for Game's services, so subclasses can write TimerManager.Start(...) or
/// Roots.ActionRoot without the Game prefix.
/// </summary>
public class ExtendedBehaviour : MonoBehaviour
{
    protected static TimeScaleProvider TimeScale => Game.TimeScale;
    protected static Events Events => Game.Events;
    protected static Roots Roots => Game.Roots;
    protected static AudioManager AudioManager => Game.AudioManager;
    protected static PoolManager PoolManager => Game.PoolManager;
    protected static TimerManager TimerManager => Game.TimerManager;
}
