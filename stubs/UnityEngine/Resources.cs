// Plain stand-in of Unity's Resources, assets and PlayerPrefs (not the engine). Prefabs and art
// are not written: Load(path) gives a blank prefab named after the path's last part, outside the
// scene until instantiated, and sprites and audio clips are blank. Load<TextAsset> reads the data
// files shipped under Resources/ beside the build output. PlayerPrefs are kept in a file there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // The untyped load always gives a GameObject here, while Unity's gives the first asset
            // at the path, of any type.
            return Load<GameObject>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!s_loaded.TryGetValue(key, out Object asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (typeof(T) == typeof(TextAsset))
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                    asset = File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
                }
                else if (typeof(T) == typeof(GameObject))
                {
                    asset = new GameObject(name, false);
                }
                else
                {
                    asset = (Object)Activator.CreateInstance(typeof(T));
                    asset.name = name;
                }
                s_loaded[key] = asset;
            }
            return (T)asset;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>A device: plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Animation : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> m_integers = new Dictionary<string, int>();

        public int GetInteger(string name)
        {
            return m_integers.TryGetValue(name, out int value) ? value : 0;
        }

        public void SetInteger(string name, int value)
        {
            // Any name is stored and read back here, while Unity's Animator keeps only the
            // parameters its controller defines and warns on others.
            m_integers[name] = value;
        }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly string s_file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Store s_store;

        static Store Data
        {
            get
            {
                if (s_store == null)
                {
                    s_store = File.Exists(s_file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(s_file)) : new Store();
                }
                return s_store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data.Strings.Remove(key);
            Data.Ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.Strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Data.Ints.Remove(key);
            Data.Strings[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            s_store = new Store();
        }

        /// <summary>Writes the saves to the file that the next start reads.</summary>
        public static void Save()
        {
            // Only this call writes the file, while Unity also writes its prefs when the
            // application quits.
            File.WriteAllText(s_file, JsonSerializer.Serialize(Data));
        }
    }
}
