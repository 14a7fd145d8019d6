// Stand-in for the ad network behind the game's AdsManager, which is not rebuilt: every video is ready
// unless a test turned ads off, and showing one plays it to its end at once, writes
// "[ads] <the ad type's [Description]> watched" and calls back.
using System;
using System.ComponentModel;
using System.Reflection;

public class AdsManager
{
    /// <summary>
    /// Only a test sets this, to turn ads off.
    /// </summary>
    public bool AdsAvailable { get; set; } = true;

    /// <summary>
    /// adsType is the game's AdsType (the stand-ins cannot see the game's classes).
    /// </summary>
    public bool IsAvailable(Enum adsType)
    {
        return AdsAvailable;
    }

    /// <summary>
    /// With ads off nothing plays and onWatched is not called.
    /// </summary>
    public void Show(Action onWatched, Enum adsType)
    {
        if (!AdsAvailable)
        {
            return;
        }

        Console.WriteLine("[ads] " + Describe(adsType) + " watched");
        onWatched?.Invoke();
    }

    private static string Describe(Enum adsType)
    {
        FieldInfo field = adsType.GetType().GetField(adsType.ToString());
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? adsType.ToString();
    }
}
