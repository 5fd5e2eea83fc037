// Stand-in for the Unity engine: Resources (reads the output's Resources/ folder: a TextAsset from .json/.txt/.bytes),
// PlayerPrefs (a file under Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// The type argument is ignored and only .json, .txt or .bytes files under one folder are
        /// read, so this always gives a TextAsset or null, unlike Unity, which loads the asset of
        /// the asked type.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            foreach (var ext in new[] { ".json", ".txt", ".bytes" })
            {
                var file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        // Nothing is held in memory by the stand-in's assets, so there is nothing to free.
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public class TextAsset : Object
    {
        readonly string _text;
        readonly byte[] _bytes;

        public TextAsset() : this("", new byte[0]) { }

        internal TextAsset(string text, byte[] bytes) { _text = text; _bytes = bytes; }

        public string text { get { return _text; } }
        public byte[] bytes { get { return _bytes; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;
        static string _valuesPath;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        // Read again when the device's data folder changes.
        static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null || _valuesPath != FilePath)
                {
                    _valuesPath = FilePath;
                    _values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out var v) ? int.Parse(v) : 0; }
        /// <summary>
        /// Writes the whole file on every set, unlike Unity, which keeps the value in memory until
        /// Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
    }
}
