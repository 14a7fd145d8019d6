// Stand-in for Unity's UnityEngine.Analytics.AnalyticsEvent (the engine is not among the sources):
// there is no analytics service, so the event is written as a line.
using System;

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void GameStart() => Console.WriteLine("[analytics] GameStart");
    }
}
