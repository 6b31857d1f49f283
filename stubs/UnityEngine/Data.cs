/*
 * Stand-in for Unity's data side: PlayerPrefs kept in a JSON file (written on every change, so a
 * second run sees the first one's saves), JsonUtility over System.Text.Json with fields,
 * ScriptableObject, Resources (prefabs registered by the host; TextAssets and ScriptableObject
 * assets read from the copied Resources folder) and SceneManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        /// <summary>The prefs file; the host may name another.</summary>
        public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.identifier, "PlayerPrefs.json");
        static Store store;
        static string loadedPath;

        static Store Data
        {
            get
            {
                if (store == null || loadedPath != path)
                {
                    loadedPath = path;
                    store = File.Exists(path) ? JsonUtility.FromJson<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out var v) ? v : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }

        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }

        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; Save(); }

        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Remove(key)) Save();
        }

        /// <summary>A key holds one value of one type; a new value of another type replaces it.</summary>
        static bool Remove(string key) { return Data.ints.Remove(key) | Data.floats.Remove(key) | Data.strings.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllText(path, JsonUtility.ToJson(Data, true));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        /// <summary>
        /// Public properties are written as well as public fields, and private [SerializeField]
        /// fields are left out. Unity's JsonUtility writes fields only, and it does include private
        /// [SerializeField] ones.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false) { return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options); }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T { name = typeof(T).Name }; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        static string Folder { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A registered prefab, or Resources/path.txt as a TextAsset, or Resources/path.json as a ScriptableObject.</summary>
        public static Object Load(string path, Type type)
        {
            if (Engine.prefabs.TryGetValue(path, out var prefab)) return prefab;
            string file = System.IO.Path.Combine(Folder, path);
            Object asset = null;
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
                asset = new TextAsset { text = File.ReadAllText(file + ".txt") };
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".json"))
                asset = (Object)JsonUtility.FromJson(File.ReadAllText(file + ".json"), type);
            if (asset != null) asset.name = System.IO.Path.GetFileName(path);
            return asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
