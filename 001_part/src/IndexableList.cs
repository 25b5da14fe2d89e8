using System;
using System.Collections.Generic;

/// <summary>
/// Key to value list that keeps the insertion order; EasySet adds a new key or replaces the value of a
/// known one in place.
/// </summary>
[Serializable]
public class IndexableList<TKey, TValue>
{
    public List<TKey> keys = new List<TKey>();
    public List<TValue> list = new List<TValue>();

    public int Length { get { return list.Count; } }

    public void EasySet(TKey key, TValue value)
    {
        int index = keys.IndexOf(key);
        if (index < 0)
        {
            keys.Add(key);
            list.Add(value);
        }
        else
        {
            list[index] = value;
        }
    }

    public TValue this[TKey key]
    {
        get
        {
            int index = keys.IndexOf(key);
            if (index < 0)
            {
                throw new KeyNotFoundException("[" + key + "] is not in the list.");
            }
            return list[index];
        }
    }
}
