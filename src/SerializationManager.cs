using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Keeps each saved value in a file of its own under Application.persistentDataPath: the first line
/// names the value's type and the second holds it as JSON, so it comes back with the type it was
/// saved with, a List&lt;string&gt; included. Saving null removes the value.
/// </summary>
public static class SerializationManager
{
    static string FilePath(string key)
    {
        return Path.Combine(Application.persistentDataPath, key + ".sav");
    }

    public static void SaveFile(string key, object value)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        if (value == null)
        {
            File.Delete(FilePath(key));
            return;
        }
        File.WriteAllLines(FilePath(key), new string[] { value.GetType().FullName, JsonSerializer.Serialize(value, value.GetType()) });
    }

    /// <summary>
    /// Returns the saved value, or defaultValue when nothing is saved under the key.
    /// </summary>
    public static object ReadFileObject(string key, object defaultValue)
    {
        if (!File.Exists(FilePath(key)))
        {
            return defaultValue;
        }
        string[] lines = File.ReadAllLines(FilePath(key));
        return JsonSerializer.Deserialize(lines[1], Type.GetType(lines[0]));
    }

    public static int ReadFileInt(string key, int defaultValue)
    {
        object value = ReadFileObject(key, defaultValue);
        return value is int ? (int)value : defaultValue;
    }

    public static bool ReadFileBool(string key, bool defaultValue)
    {
        object value = ReadFileObject(key, defaultValue);
        return value is bool ? (bool)value : defaultValue;
    }

    public static string ReadFileString(string key, string defaultValue)
    {
        object value = ReadFileObject(key, defaultValue);
        return value is string ? (string)value : defaultValue;
    }
}
