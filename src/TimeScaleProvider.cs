/*
 * Keeps one time-scale value per TimeScaleLayer enum member, each starting at 1, and pushes every
 * layer's current value to its listeners whenever Update is called. SetScale either sets a value
 * at once or tweens it with DOTween over the given time, killing any tween already running on that
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class TimeScaleProvider
{
    private class TimeScaleData
    {
        private float scale;
        private Tween tween;

        public TimeScaleData(TimeScaleLayer layer)
        {
            Layer = layer;
            Signal = new Signal<float>();
            scale = 1.0f;
        }

        public TimeScaleLayer Layer { get; private set; }
        public Signal<float> Signal { get; private set; }

        public void Listen(Action<float> action)
        {
            Signal.Listen(action);
        }

        public void Invoke()
        {
            Signal.Invoke(scale);
        }

        public void SetScale(float newScale, float time)
        {
            // Stops any running tween so it cannot keep overwriting the new value.
            tween.Kill();

            if (time == 0)
            {
                this.scale = newScale;
            }
            else
            {
                tween = DOTween.To(() => scale, x => scale = x, newScale, time);
            }
        }

        public float GetScale()
        {
            return scale;
        }
    }


    private List<TimeScaleData> datas;

    public TimeScaleProvider()
    {
        datas = new List<TimeScaleData>();
        // Creates one entry per declared enum value, which the Find lookups below rely on.
        var layers = Enum.GetValues(typeof(TimeScaleLayer)).OfType<TimeScaleLayer>().ToList();
        foreach (TimeScaleLayer layer in layers)
        {
            var data = new TimeScaleData(layer);
            datas.Add(data);
        }
    }

    public void Update()
    {
        // Sends every layer's value on each call, not only the values that changed.
        datas.ForEach(d =>
        {
            d.Invoke();
        });
    }

    public void ListenUpdate(TimeScaleLayer layer, Action<float> action)
    {
        datas.Find(d => d.Layer == layer).Listen(action);
    }

    public void SetScale(TimeScaleLayer layer, float scale, float time = 0.0f)
    {
        datas.Find(d => d.Layer == layer).SetScale(scale, time);
    }


    public float GetScale(TimeScaleLayer layer)
    {
        return datas.Find(d => d.Layer == layer).GetScale();
    }
}
