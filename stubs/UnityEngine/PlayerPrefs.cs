// Stand-in of the Unity engine (not Unity's code): PlayerPrefs, kept in memory and written by Save()
// and on quitting to the file that PLAYERPREFS_PATH names (each value with its type), where it is set. See README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (FilePath != null && File.Exists(FilePath))
                    foreach (var p in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
                        prefs[p.Key] = p.Value[0] == 's' ? p.Value.Substring(2)
                            : p.Value[0] == 'i' ? int.Parse(p.Value.Substring(2)) : (object)float.Parse(p.Value.Substring(2), CultureInfo.InvariantCulture);
                return prefs;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) => Prefs.Remove(key);
        public static void DeleteAll() => Prefs.Clear();

        public static void Save()
        {
            if (FilePath != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs.ToDictionary(p => p.Key,
                p => (p.Value is string ? "s:" : p.Value is int ? "i:" : "f:") + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        /// <summary>Host side: drops the prefs in memory; the next use reads the file again.</summary>
        internal static void Clear() => prefs = null;
    }
}
