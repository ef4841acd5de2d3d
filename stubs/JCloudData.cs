// Stand-in for the JCloud iCloud key-value plugin (an outside service, not available here): the values are kept in jcloud.json under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class JCloudData
{
    /// <summary>
    /// A key that was never set reads as 0.
    /// </summary>
    public static int GetInt(string key)
    {
        string text;
        return Load().TryGetValue(key, out text) ? int.Parse(text, CultureInfo.InvariantCulture) : 0;
    }

    public static void SetInt(string key, int value)
    {
        Store(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// A key that was never set reads as 0.
    /// </summary>
    public static float GetFloat(string key)
    {
        string text;
        return Load().TryGetValue(key, out text) ? float.Parse(text, CultureInfo.InvariantCulture) : 0f;
    }

    public static void SetFloat(string key, float value)
    {
        Store(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "jcloud.json"); }
    }

    private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { WriteIndented = true };

    private static Dictionary<string, string> Load()
    {
        Dictionary<string, string> values = null;
        if (File.Exists(FilePath))
        {
            values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
        }
        return values ?? new Dictionary<string, string>();
    }

    private static void Store(string key, string value)
    {
        Dictionary<string, string> values = Load();
        values[key] = value;
        File.WriteAllText(FilePath, JsonSerializer.Serialize(values, JsonOptions));
    }
}
