// Stands in for Unity's PlayerPrefs: kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = File.Exists(loadedFrom)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
                return values;
            }
        }

        /// <summary>
        /// Every Set rewrites the whole JSON file at once, whereas Unity keeps changes in memory
        /// until Save is called or the application quits normally.
        /// </summary>
        private static void Set(string key, string value) { Values[key] = value; Save(); }
        private static string Get(string key) => Values.TryGetValue(key, out var v) ? v : null;

        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { var v = Get(key); return v != null && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue)
        {
            var v = Get(key);
            return v != null && v.StartsWith("f:") ? float.Parse(v.Substring(2), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { var v = Get(key); return v != null && v.StartsWith("s:") ? v.Substring(2) : defaultValue; }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
        internal static void ClearCache() { values = null; loadedFrom = null; }
    }
}
