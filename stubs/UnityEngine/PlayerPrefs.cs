// Stand-in for Unity's UnityEngine.PlayerPrefs (the engine is not rebuilt here): kept in memory and
// written to prefs.json under Application.persistentDataPath on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            /// <summary>
            /// Ints and floats sit in separate maps, so one key can hold both here, whereas in
            /// Unity a key holds a single value.
            /// </summary>
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
        private static Store store;
        private static string loadedFrom;

        public static int GetInt(string key)
        {
            int value;
            return Values.ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values.ints[key] = value;
            Save();
        }

        public static float GetFloat(string key)
        {
            float value;
            return Values.floats.TryGetValue(key, out value) ? value : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            Values.floats[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ints.ContainsKey(key) || Values.floats.ContainsKey(key);
        }

        public static void Save()
        {
            File.WriteAllText(Path.Combine(loadedFrom, "prefs.json"), JsonSerializer.Serialize(Values, options));
        }

        /// <summary>Stand-in only: the next use reads the file again, as a new start of the game does.</summary>
        internal static void Reload()
        {
            store = null;
        }

        private static Store Values
        {
            get
            {
                string folder = Application.persistentDataPath;
                // The file is read again whenever Application.persistentDataPath changes, which
                // Unity's own store does not follow.
                if (store == null || loadedFrom != folder)
                {
                    string path = Path.Combine(folder, "prefs.json");
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : new Store();
                    loadedFrom = folder;
                }
                return store;
            }
        }
    }
}
