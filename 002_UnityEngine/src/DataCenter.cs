/*
 * Static, process-wide key-value store split into bool, float and string tables that any caller
 * can read or write. The helpers either read with a default that is added on the first miss, or
 * write by adding or overwriting, so callers never hit a missing-key error.
 */
using System.Collections.Generic;
using UnityEngine;

internal class DataCenter
{
    public static Dictionary<string, bool> GlobalDataBoolTable = new Dictionary<string, bool>();

    public static Dictionary<string, float> GlobalDataFloatTable = new Dictionary<string, float>();
    /// <summary>
    /// No helpers here wrap this table; callers index it directly.
    /// </summary>
    public static Dictionary<string, string> GlobalSystemDataStringTable = new Dictionary<string, string>();

    /// <summary>
    /// 一定會有值，如果不存在則會刷新一個0的值
    /// </summary>
    public static float getOrAdd0FromFloatTable(string key)
    {
        // On a miss, 0 is stored before the read, so later callers see that stored 0. For example,
        // an absent "ep" returns 0 and stays at 0 until it is set.
        if (!GlobalDataFloatTable.ContainsKey(key))
        {
            GlobalDataFloatTable.Add(key, 0);
        }
        return GlobalDataFloatTable[key];
    }

    /// <summary>
    /// 一定會有值，如果不存在則會刷新一個false的值
    /// </summary>
    public static bool getOrAddFalseFromBoolTable(string key)
    {
        if (!GlobalDataBoolTable.ContainsKey(key))
        {
            GlobalDataBoolTable.Add(key, false);
        }
        return GlobalDataBoolTable[key];
    }

    /// <summary>
    /// Same effect as indexer assignment: adds the key when it is absent and overwrites it
    /// otherwise.
    /// </summary>
    public static void setOrAddValueForBoolTable(string key, bool value)
    {
        if (!GlobalDataBoolTable.ContainsKey(key))
        {
            GlobalDataBoolTable.Add(key, value);
        }
        else
        {
            GlobalDataBoolTable[key] = value;
        }
    }

    public static void setOrAddValueForFloatTable(string key, float value)
    {
        if (!GlobalDataFloatTable.ContainsKey(key))
        {
            GlobalDataFloatTable.Add(key, value);
        }
        else
        {
            GlobalDataFloatTable[key] = value;
        }
    }
}
