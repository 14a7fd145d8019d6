// Stand-in for Unity's UnityEngine.Debug (the engine is not among the sources): a log message goes
// to standard output as is, an exception as one line with its type and message; the host says
// whether this is a development build.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) => Console.WriteLine(message);

        public static void Log(object message, Object context) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }
}
