// Stand-in for the Unity engine: PlayerPrefs, kept in memory and written to a JSON file under persistentDataPath on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, float> Floats = new Dictionary<string, float>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };
        private static Store _store;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Store Data
        {
            get
            {
                if (_store == null)
                    _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), _options) : new Store();
                return _store;
            }
        }

        // The next access reads the file again (Host.SetPersistentDataPath: a restart).
        internal static void Reload() { _store = null; }

        private static T Get<T>(Dictionary<string, T> map, string key, T defaultValue)
        {
            T value;
            return map.TryGetValue(key, out value) ? value : defaultValue;
        }

        // A key holds one kind of value at a time.
        private static void Set<T>(Dictionary<string, T> map, string key, T value)
        {
            DeleteKey(key);
            map[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(Data.Ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(Data.Floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(Data.Strings, key, defaultValue); }
        public static void SetInt(string key, int value) { Set(Data.Ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Data.Floats, key, value); }
        public static void SetString(string key, string value) { Set(Data.Strings, key, value); }

        public static bool HasKey(string key)
        {
            return Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        /// <summary>
        /// Only this call writes the file here, whereas Unity also saves preferences when the
        /// application quits.
        /// </summary>
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, _options)); }
    }
}
