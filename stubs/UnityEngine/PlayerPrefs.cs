// Stand-in for the Unity engine's PlayerPrefs: kept in memory and written to a file under
// Application.persistentDataPath on Save() and when the application quits.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the values in a dictionary loaded from a JSON file under persistentDataPath on first
    /// use, or again whenever that path changes. Each value is stored as an object under a
    /// one-letter type key, and the file is written only when Save is called.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                var path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); }

        public static void SetInt(string key, int value) { Set(key, new Dictionary<string, int> { { "i", value } }); }
        public static void SetFloat(string key, float value) { Set(key, new Dictionary<string, float> { { "f", value } }); }
        public static void SetString(string key, string value) { Set(key, new Dictionary<string, string> { { "s", value } }); }

        static bool Get(string key, string type, out JsonElement v)
        {
            v = default(JsonElement);
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(type, out v);
        }
        public static int GetInt(string key, int defaultValue = 0) { JsonElement v; return Get(key, "i", out v) ? v.GetInt32() : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { JsonElement v; return Get(key, "f", out v) ? v.GetSingle() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { JsonElement v; return Get(key, "s", out v) ? v.GetString() : defaultValue; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
