// Stand-in for the DevToDev analytics SDK (namespace DevToDev), which is not among the sources: nothing is
// sent; each call is recorded in Analytics.Events and written as one line, "[devtodev] <event>".
using System;
using System.Collections.Generic;

namespace DevToDev
{
    public static class Analytics
    {
        /// <summary>
        /// Every call so far, as its line without the "[devtodev] " prefix: "Initialize", "StartSession",
        /// "EndSession", "event name" or "event name key=value".
        /// </summary>
        public static readonly List<string> Events = new List<string>();

        public static void Initialize(string appKey, string secretKey)
        {
            Record("Initialize");
        }

        public static void StartSession()
        {
            Record("StartSession");
        }

        public static void EndSession()
        {
            Record("EndSession");
        }

        public static void CustomEvent(string eventName)
        {
            Record("event " + eventName);
        }

        public static void CustomEvent(string eventName, CustomEventParams eventParams)
        {
            Record("event " + eventName + eventParams);
        }

        private static void Record(string line)
        {
            Events.Add(line);
            Console.WriteLine("[devtodev] " + line);
        }
    }

    /// <summary>
    /// The parameters of a custom event; written as " key=value" each.
    /// </summary>
    public class CustomEventParams
    {
        private readonly List<string> pairs = new List<string>();

        public void AddParam(string key, string value)
        {
            pairs.Add(" " + key + "=" + value);
        }

        public override string ToString()
        {
            return string.Concat(pairs);
        }
    }
}
