// Stand-in for Unity's Resources and PlayerPrefs. Resources.Load answers a prefab the host
// registered at a path, else a file under Resources/ beside the running program: path.txt is a
// TextAsset, path.json a ScriptableObject filled by field name (an abstract type is named by the
// file's "m_Script"; a string given for a Sprite, AudioClip or texture is a blank placeholder of
// that name). PlayerPrefs keeps its keys in a file that the host names; Save writes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        /// <summary>The folder the files are read from: Resources/ beside the running program.</summary>
        private static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Clear() { _loaded.Clear(); }

        /// <summary>Stand-in only: the host registers a prefab, which stays out of the scene.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            _loaded[path] = prefab;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        private static Object Load(string path, Type type)
        {
            Object asset;
            if (_loaded.TryGetValue(path, out asset))
            {
                return asset;
            }
            string file = Path.Combine(Folder, path);
            if (File.Exists(file + ".txt"))
            {
                asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            }
            else if (File.Exists(file + ".json"))
            {
                asset = ReadScriptableObject(File.ReadAllText(file + ".json"), type);
                asset.name = Path.GetFileName(path);
            }
            if (asset != null)
            {
                _loaded[path] = asset;
            }
            return asset;
        }

        /// <summary>
        /// This stub frees nothing and returns void, unlike Unity, whose UnloadUnusedAssets unloads
        /// assets no longer referenced and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        private static Object ReadScriptableObject(string json, Type type)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                JsonElement root = document.RootElement;
                JsonElement script;
                if (root.TryGetProperty("m_Script", out script))
                {
                    string typeName = script.GetString();
                    type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                        .First(t => t.Name == typeName && typeof(ScriptableObject).IsAssignableFrom(t));
                }
                return (Object)Fill(Activator.CreateInstance(type), root);
            }
        }

        private static object Fill(object target, JsonElement element)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                FieldInfo field = Cloner.SerializedFields(target.GetType()).FirstOrDefault(f => f.Name == property.Name);
                if (field != null)
                {
                    field.SetValue(target, Read(property.Value, field.FieldType));
                }
            }
            return target;
        }

        private static object Read(JsonElement value, Type type)
        {
            if (value.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(Sprite))
            {
                return Sprite.Placeholder(value.GetString());
            }
            if (type == typeof(AudioClip) || typeof(Texture).IsAssignableFrom(type))
            {
                var placeholder = type == typeof(AudioClip) ? (Object)new AudioClip() : new Texture2D(100, 100);
                placeholder.name = value.GetString();
                return placeholder;
            }
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt32());
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                object[] items = value.EnumerateArray().Select(v => Read(v, elementType)).ToArray();
                Array array = Array.CreateInstance(elementType, items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement v in value.EnumerateArray())
                {
                    list.Add(Read(v, type.GetGenericArguments()[0]));
                }
                return list;
            }
            if (value.ValueKind == JsonValueKind.Object)
            {
                return Fill(Activator.CreateInstance(type), value);
            }
            return value.Deserialize(type);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values = new Dictionary<string, string>();
        private static string _file;

        /// <summary>Stand-in only: the host names the file the keys are kept in (null keeps them
        /// in memory), and the keys already in it are read.</summary>
        public static void Use(string file)
        {
            _file = file;
            _values = file != null && File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) { return _values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return _values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value) { _values[key] = value.ToString(); }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { _values[key] = value; }

        public static void DeleteAll() { _values.Clear(); }

        public static void Save()
        {
            if (_file != null)
            {
                File.WriteAllText(_file, JsonSerializer.Serialize(_values));
            }
        }
    }
}
