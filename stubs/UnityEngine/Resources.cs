// Stand-in for the engine's assets: ScriptableObject, TextAsset and Resources.Load from the Resources folder beside the game.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type) { return Enable((ScriptableObject)Activator.CreateInstance(type)); }

        internal static ScriptableObject Enable(ScriptableObject so)
        {
            Host.assets.Add(so);
            MethodInfo m = Host.Find(so.GetType(), "OnEnable", false);
            if (m != null) m.Invoke(so, null);
            return so;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static string PathOf(string path, string extension)
        {
            return System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
        }

        // A text file becomes a TextAsset; a JSON file of its fields becomes a ScriptableObject.
        public static Object Load(string path, Type type)
        {
            // Each call builds a fresh object and runs OnEnable again, whereas Unity hands back
            // the asset it already loaded. Text assets come only from .txt files, whereas Unity
            // also takes .json and .bytes.
            if (type == typeof(TextAsset))
            {
                string file = PathOf(path, ".txt");
                return File.Exists(file) ? new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) } : null;
            }
            string json = PathOf(path, ".json");
            if (!typeof(ScriptableObject).IsAssignableFrom(type) || !File.Exists(json)) return null;
            ScriptableObject so = (ScriptableObject)JsonSerializer.Deserialize(File.ReadAllText(json), type, options);
            so.name = System.IO.Path.GetFileName(path);
            return ScriptableObject.Enable(so);
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }
}
