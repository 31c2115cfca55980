// Stand-in for the Unity engine (UnityEngine): Resources, the assets it loads, PlayerPrefs (in
// memory) and the inspector's attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// An asset that the host added under that path, else Resources/path.txt as a TextAsset or
        /// Resources/path.png as a Sprite, from beside the program; else null.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            if (Host.assets.TryGetValue(path, out asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            if (File.Exists(file + ".png"))
                return new Sprite { name = Path.GetFileName(path) };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            string value;
            return s_values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            s_values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return s_values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            s_values.Clear();
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }
}
