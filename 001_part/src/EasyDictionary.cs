using System.Collections.Generic;

public class EasyDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
    /// <summary>
    /// Adds the key, or replaces its value when it is already there.
    /// </summary>
    public void EasySet(TKey key, TValue value)
    {
        this[key] = value;
    }
}
