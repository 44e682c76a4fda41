// Stand-in for Unity: UnityEngine.PlayerPrefs — ints and strings kept in memory, loaded lazily
// from persistentDataPath/PlayerPrefs.json and written there by Save().
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, object> s_Values;
        private static string s_LoadedFrom;

        /// <summary>
        /// The values are kept as JSON in PlayerPrefs.json under EngineHost.PersistentDataPath and
        /// are read again whenever that path changes. Unity instead keeps PlayerPrefs in platform
        /// storage, such as the registry on Windows or a plist on macOS, not in a file under
        /// Application.persistentDataPath.
        /// </summary>
        private static string FilePath => Path.Combine(EngineHost.PersistentDataPath, FileName);

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values == null || s_LoadedFrom != path)
                {
                    s_Values = Load(path);
                    s_LoadedFrom = path;
                }
                return s_Values;
            }
        }

        // Each key is stored as {"i": int} | {"s": string}.
        private static Dictionary<string, object> Load(string path)
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(path)) return values;
            JsonObject root;
            try
            {
                root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs: unreadable " + path + ": " + e.Message);
                return values;
            }
            if (root == null) return values;
            foreach (var pair in root)
            {
                if (!(pair.Value is JsonObject entry)) continue;
                if (entry["i"] != null) values[pair.Key] = entry["i"].GetValue<int>();
                else if (entry["s"] != null) values[pair.Key] = entry["s"].GetValue<string>();
            }
            return values;
        }

        // Drops the in-memory values; the next access reads the file again (EngineHost.Reset).
        internal static void Unload()
        {
            s_Values = null;
            s_LoadedFrom = null;
        }

        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);

        public static void Save()
        {
            var root = new JsonObject();
            foreach (var pair in Values)
            {
                var entry = new JsonObject();
                if (pair.Value is int i) entry["i"] = i;
                else entry["s"] = (string)pair.Value;
                root[pair.Key] = entry;
            }
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
