// Stand-in for Easy Save 3 (class ES3): keys saved as JSON in "SaveFile.es3" under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    static JObject Read() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

    public static void Save<T>(string key, T value)
    {
        var data = Read();
        // Writes the bare JSON value, while Easy Save itself stores each value wrapped with its
        // type information.
        data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, data.ToString());
    }

    public static T Load<T>(string key) =>
        Read().TryGetValue(key, out var token) ? token.ToObject<T>() : throw new KeyNotFoundException("Key \"" + key + "\" was not found in " + FilePath);

    public static T Load<T>(string key, T defaultValue) => Read().TryGetValue(key, out var token) ? token.ToObject<T>() : defaultValue;

    public static bool KeyExists(string key) => Read().ContainsKey(key);
}
