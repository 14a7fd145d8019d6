// Stand-in for Unity's UnityEngine.ScriptableObject (the engine is not among the sources): a data
// asset that lives outside the scenes.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}
