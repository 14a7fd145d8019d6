using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Delayed calls, advanced once a frame by Game. Each timer runs on a time-scale layer, Unscaled by
/// default, and advances by the frame time multiplied by that layer's scale.
/// </summary>
public class TimerManager
{
    public class Timer
    {
        private readonly float delay;
        private readonly Action action;
        private float elapsed;
        private bool isRepeated;
        private bool isPaused;

        public Timer(float delay, Action action, TimeScaleLayer layer)
        {
            this.delay = delay;
            this.action = action;
            Layer = layer;
            IsWorking = true;
        }

        public TimeScaleLayer Layer { get; private set; }
        public Action Action => action;

        /// <summary>
        /// True until the timer fires for the last time or is stopped; a paused timer is still
        /// working.
        /// </summary>
        public bool IsWorking { get; private set; }

        public Timer SetLayer(TimeScaleLayer layer)
        {
            Layer = layer;
            return this;
        }

        /// <summary>
        /// A repeated timer fires every delay until it is stopped.
        /// </summary>
        public Timer SetRepeated(bool repeated = true)
        {
            isRepeated = repeated;
            return this;
        }

        /// <summary>
        /// Fires now and ends, whatever time is left.
        /// </summary>
        public void Complete()
        {
            if (!IsWorking)
            {
                return;
            }

            IsWorking = false;
            Fire();
        }

        public void Stop()
        {
            IsWorking = false;
        }

        /// <summary>
        /// Pauses the timer where it is; Resume (ResumeAll on its layer) lets it run again.
        /// </summary>
        public void Halt()
        {
            isPaused = true;
        }

        public void Resume()
        {
            isPaused = false;
        }

        public void Advance(float time)
        {
            if (!IsWorking || isPaused)
            {
                return;
            }

            elapsed += time;
            while (IsWorking && elapsed >= delay)
            {
                if (isRepeated && delay > 0)
                {
                    elapsed -= delay;
                }
                else
                {
                    // A repeated timer without a delay fires once a frame.
                    elapsed = 0;
                    IsWorking = isRepeated;
                }

                Fire();

                if (delay <= 0)
                {
                    break;
                }
            }
        }

        private void Fire()
        {
            // A callback on a destroyed Unity object ends the timer without firing.
            var target = action.Target as Object;
            if (!ReferenceEquals(target, null) && target == null)
            {
                IsWorking = false;
                return;
            }

            action();
        }
    }

    private readonly TimeScaleProvider timeScale;
    private readonly List<Timer> timers = new List<Timer>();

    public TimerManager(TimeScaleProvider timeScale)
    {
        this.timeScale = timeScale;
    }

    public Timer Start(float delay, Action action, TimeScaleLayer layer = TimeScaleLayer.Unscaled)
    {
        var timer = new Timer(delay, action, layer);
        timers.Add(timer);
        return timer;
    }

    /// <summary>
    /// Advances every timer by deltaTime times its layer's scale. Timers started by a callback
    /// begin on the next call.
    /// </summary>
    public void Update(float deltaTime)
    {
        foreach (var timer in timers.ToArray())
        {
            timer.Advance(deltaTime * timeScale.GetScale(timer.Layer));
        }

        timers.RemoveAll(t => !t.IsWorking);
    }

    /// <summary>
    /// Ends every timer whose callback equals the given one (same method on the same target).
    /// </summary>
    public void Stop(Action action)
    {
        timers.FindAll(t => t.Action.Equals(action)).ForEach(t => t.Stop());
    }

    public void Stop(Timer timer)
    {
        if (timer == null)
        {
            return;
        }

        timer.Stop();
    }

    public void StopAll(TimeScaleLayer layer)
    {
        timers.FindAll(t => t.Layer == layer).ForEach(t => t.Stop());
    }

    public void PauseAll(TimeScaleLayer layer)
    {
        timers.FindAll(t => t.Layer == layer).ForEach(t => t.Halt());
    }

    public void ResumeAll(TimeScaleLayer layer)
    {
        timers.FindAll(t => t.Layer == layer).ForEach(t => t.Resume());
    }
}
