// Stand-in for the Unity engine's PlayerPrefs (no engine runs here): kept in memory for the process.
using System.Collections.Generic;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return s_values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void SetInt(string key, int value) { s_values[key] = value; }
        public static void SetFloat(string key, float value) { s_values[key] = value; }
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void DeleteAll() { s_values.Clear(); }
    }
}
