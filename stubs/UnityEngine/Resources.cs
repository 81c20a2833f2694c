// Stand-in for Unity's Resources and PlayerPrefs. Resources reads the Resources folder beside the
// program: a .json file is a prefab (a GameObject asset: {"name", "components": [{"type", fields...}],
// "children"}), a .wav file an AudioClip and a .png file a Sprite, each named after its file.
// PlayerPrefs keeps typed values and saves them to one file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            foreach (string extension in new[] { ".json", ".wav", ".png" })
            {
                string file = Path.Combine(Folder, path + extension);
                if (File.Exists(file))
                {
                    return LoadFile(file);
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Folder, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(LoadFile).OfType<T>().ToArray();
        }

        internal static void Reset() { assets.Clear(); }

        static Object LoadFile(string file)
        {
            Object asset;
            if (!assets.TryGetValue(file, out asset))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file))
                {
                    case ".json":
                        using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
                        {
                            asset = ReadPrefab(document.RootElement, null);
                        }
                        break;
                    // The clip is made empty and the file's contents are never read, unlike Unity,
                    // whose AudioClip loaded from a .wav carries the sound's samples and length.
                    case ".wav": asset = new AudioClip(); break;
                    // The sprite is made empty and the image is never decoded, unlike Unity, whose
                    // Sprite loaded from a .png carries the texture and its size.
                    case ".png": asset = new Sprite(); break;
                    default: return null;
                }
                asset.name = name;
                assets[file] = asset;
            }
            return asset;
        }

        static GameObject ReadPrefab(JsonElement element, Transform parent)
        {
            GameObject prefab = new GameObject(element.GetProperty("name").GetString(), true);
            prefab.transform.Link(parent);
            JsonElement list;
            if (element.TryGetProperty("components", out list))
            {
                foreach (JsonElement entry in list.EnumerateArray())
                {
                    Type type = FindType(entry.GetProperty("type").GetString());
                    Component component = prefab.Attach((Component)Activator.CreateInstance(type, true));
                    foreach (JsonProperty property in entry.EnumerateObject().Where(p => p.Name != "type"))
                    {
                        FieldInfo field = Player.SerializedFields(type).First(f => f.Name == property.Name);
                        field.SetValue(component, property.Value.Deserialize(field.FieldType, json));
                    }
                }
            }
            if (element.TryGetProperty("children", out list))
            {
                foreach (JsonElement child in list.EnumerateArray())
                {
                    ReadPrefab(child, prefab.transform);
                }
            }
            return prefab;
        }

        static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                Type type = types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (type != null)
                {
                    return type;
                }
            }
            throw new InvalidOperationException("No component class named " + name);
        }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // Read back from the saved file on first use.
        static Store Data
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), Resources.json) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); Data.floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }

        static void DeleteKey(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void DeleteAll() { store = new Store(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, Resources.json));
        }

        internal static void Reset() { store = null; }
    }
}
