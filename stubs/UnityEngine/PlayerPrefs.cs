// Stand-in for Unity's PlayerPrefs: saved to a file outside the work tree, read back at the next start.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly string s_path = Path.Combine(Path.GetTempPath(), "UnityPlayerPrefs.json");
        static readonly Dictionary<string, string> s_prefs = File.Exists(s_path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(s_path))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue)
        {
            return s_prefs.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_prefs[key] = value;
        }

        public static void DeleteKey(string key)
        {
            s_prefs.Remove(key);
        }

        /// <summary>
        /// Changes reach the file only through Save; Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(s_path, JsonSerializer.Serialize(s_prefs));
        }
    }
}
