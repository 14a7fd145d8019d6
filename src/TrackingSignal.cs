using System;
using System.Globalization;
using DevToDev;

/// <summary>
/// An analytics event named after the signal, sent to devtodev.
/// </summary>
public class TrackingSignal
{
    private readonly string name;

    public TrackingSignal(string name)
    {
        this.name = name;
    }

    public void Send()
    {
        Analytics.CustomEvent(name);
    }
}

/// <summary>
/// An analytics event named after the signal, with the sent value as its "value" parameter.
/// </summary>
public class TrackingSignal<T>
{
    private readonly string name;

    public TrackingSignal(string name)
    {
        this.name = name;
    }

    public void Send(T value)
    {
        var parameters = new CustomEventParams();
        parameters.AddParam("value", Convert.ToString(value, CultureInfo.InvariantCulture));
        Analytics.CustomEvent(name, parameters);
    }
}
