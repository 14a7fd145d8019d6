using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary that the inspector can fill; a concrete subclass names the key and value types.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
