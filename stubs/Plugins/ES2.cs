// Stand-in for the Easy Save plug-in: each file is a JSON map of tag -> value, relative files under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2 {
    static string Split(string path, out string tag) {
        int q = path.IndexOf("?tag=");
        tag = q < 0 ? "" : path.Substring(q + 5);
        return Path.Combine(Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
    }

    static Dictionary<string, JsonElement> Read(string file) {
        return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
    }

    public static bool Exists(string path) {
        string tag;
        string file = Split(path, out tag);
        return File.Exists(file) && (tag == "" || Read(file).ContainsKey(tag));
    }

    public static T Load<T>(string path) {
        string tag;
        return Read(Split(path, out tag))[tag].Deserialize<T>();
    }

    public static void Save<T>(T value, string path) {
        string tag;
        string file = Split(path, out tag);
        Dictionary<string, JsonElement> values = Read(file);
        values[tag] = JsonSerializer.SerializeToElement(value);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
        // Values are stored as JSON text per tag, not in Easy Save's own binary format.
        File.WriteAllText(file, JsonSerializer.Serialize(values));
    }

    public static void SaveRaw(byte[] bytes, string path) {
        string tag;
        string file = Split(path, out tag);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
        File.WriteAllBytes(file, bytes);
    }
}
