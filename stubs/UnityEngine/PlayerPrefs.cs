// Stand-in for the game engine (Unity): player preferences, saved to GAME_DATA/playerprefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Each key holds one int, float or string; another type's getter reads its default. Every set
    /// rewrites the file at once, so the save survives a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in playerprefs.json under the GAME_DATA folder, or under a .game-data folder
        /// in the user's home when that variable is unset or empty. Unity instead keeps them in a
        /// platform store and writes them to disk on Save or when the application quits.
        /// </summary>
        private sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        private static Store s_store;
        private static string s_path;

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(s => s.ints, key, defaultValue);
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(s => s.floats, key, defaultValue);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(s => s.strings, key, defaultValue);
        public static void SetInt(string key, int value) => Set(s => s.ints, key, value);
        public static void SetFloat(string key, float value) => Set(s => s.floats, key, value);
        public static void SetString(string key, string value) => Set(s => s.strings, key, value ?? "");

        public static bool HasKey(string key)
        {
            Store store = Load();
            return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
        }

        /// <summary>
        /// Drops the values in memory; the next use reads the file in GAME_DATA again.
        /// </summary>
        internal static void Reload()
        {
            s_store = null;
            s_path = null;
        }

        private static T Get<T>(Func<Store, Dictionary<string, T>> pick, string key, T defaultValue)
        {
            return pick(Load()).TryGetValue(key, out T value) ? value : defaultValue;
        }

        private static void Set<T>(Func<Store, Dictionary<string, T>> pick, string key, T value)
        {
            Store store = Load();
            store.ints.Remove(key);
            store.floats.Remove(key);
            store.strings.Remove(key);
            pick(store)[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(s_path));
            File.WriteAllText(s_path, JsonSerializer.Serialize(store, s_options));
        }

        private static Store Load()
        {
            if (s_store == null)
            {
                string folder = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                }
                s_path = Path.GetFullPath(Path.Combine(folder, "playerprefs.json"));
                s_store = File.Exists(s_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_path), s_options) : new Store();
            }
            return s_store;
        }
    }
}
