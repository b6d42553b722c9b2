// Stand-in for the Unity engine (UnityEngine): the application, the log, saved preferences and the
// Resources folder. A host sets the language and the data folder as the phone would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { English = 10, Japanese = 22 }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath = "data";

        public static void OpenURL(string url) { Debug.Log("open URL: " + url); }

        public static void Quit()
        {
            Debug.Log("application quits");
            PlayerLoop.quit = true;
        }
    }

    public static class Debug
    {
        /// <summary>Printed with the game time.</summary>
        public static void Log(object message)
        {
            Console.WriteLine("[" + Time.time.ToString("0.00").PadLeft(8) + "] " + message);
        }
    }

    /// <summary>Kept in a file under persistentDataPath, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            return values;
        }

        public static int GetInt(string key, int defaultValue) { return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Values().TryGetValue(key, out string v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static void SetInt(string key, int value) { Values()[key] = value.ToString(); }
        public static void SetString(string key, string value) { Values()[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values()) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    /// <summary>
    /// Loads the files under Resources/ beside the program: a .asset file is a SpriteStudio
    /// animation whose text gives its frame count, a .wav file a sound whose text gives its
    /// seconds (an empty placeholder lasts one second), a .png file a texture or sprite. A prefab
    /// comes from the builder a host registers for its path. Null where nothing is there.
    /// </summary>
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static bool loadingPrefab;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Clear() { loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path + ":" + type.Name, out Object cached)) return cached;
            Object o = null;
            if (prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                loadingPrefab = true;
                try { o = build(); } finally { loadingPrefab = false; }
            }
            else
            {
                string dir = Path.Combine(root, Path.GetDirectoryName(path));
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
                if (files.Length == 0) return null;
                string text = File.ReadAllText(files[0]).Trim();
                string name = Path.GetFileName(path);
                switch (Path.GetExtension(files[0]))
                {
                    case ".asset": o = new SsAnimation { name = name, frames = text == "" ? 30 : int.Parse(text) }; break;
                    case ".wav": o = new AudioClip { name = name, length = text == "" ? 1 : float.Parse(text) }; break;
                    case ".png": o = type == typeof(Sprite) ? new Sprite { name = name } : (Object)new Texture2D { name = name }; break;
                }
            }
            loaded[path + ":" + type.Name] = o;
            return o;
        }

        public static void UnloadUnusedAssets() { }
    }
}
