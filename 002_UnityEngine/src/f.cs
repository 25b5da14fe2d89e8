using System;
using UnityEngine;

/// <summary>
/// The game's persistent store. Every book keeps its values in PlayerPrefs under the key itself, so
/// PlayerPrefs.DeleteAll clears them too. An absent key reads as the type's default.
/// </summary>
public static class f
{
    /// <summary>
    /// On: every set is written to disk at once. Off: sets wait for HandSave.
    /// </summary>
    public static bool InTimeSave = true;
    /// <summary>
    /// Logs every read and write.
    /// </summary>
    public static bool DebugMode = false;

    public class Book<T>
    {
        private readonly Func<string, T> load;
        private readonly Action<string, T> store;

        public Book(Func<string, T> load, Action<string, T> store)
        {
            this.load = load;
            this.store = store;
        }

        public T this[string key]
        {
            get
            {
                T value = load(key);
                if (DebugMode)
                {
                    Debug.Log("f 讀取[" + key + "]=" + value);
                }
                return value;
            }
            set
            {
                store(key, value);
                if (DebugMode)
                {
                    Debug.Log("f 寫入[" + key + "]=" + value);
                }
                if (InTimeSave)
                {
                    HandSave();
                }
            }
        }
    }

    public static Book<bool> boolBook = new Book<bool>(key => PlayerPrefs.GetInt(key, 0) == 1, (key, value) => PlayerPrefs.SetInt(key, value ? 1 : 0));
    public static Book<int> intBook = new Book<int>(key => PlayerPrefs.GetInt(key, 0), PlayerPrefs.SetInt);
    public static Book<float> floatBook = new Book<float>(key => PlayerPrefs.GetFloat(key, 0f), PlayerPrefs.SetFloat);
    public static Book<string> stringBook = new Book<string>(key => PlayerPrefs.GetString(key, null), PlayerPrefs.SetString);

    public static bool isExist(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static float LoadFloat(string key)
    {
        return floatBook[key];
    }

    /// <summary>
    /// Sets the value and writes it to disk now, also while InTimeSave is off.
    /// </summary>
    public static void SaveFloat(string key, float value)
    {
        floatBook[key] = value;
        if (!InTimeSave)
        {
            HandSave();
        }
    }

    public static void HandSave()
    {
        PlayerPrefs.Save();
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
        HandSave();
    }
}
