// Stand-in for Unity's UnityEngine.Application (the engine is not among the sources): there is no
// browser, so OpenURL writes the address it would open.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }
}
