// The game's data assets (Unity keeps them as asset files): plain JSON files in data/, read at run
// time into the game's ScriptableObjects and serializable classes, field by field. A string where
// the field holds a sprite, material or other engine asset names a blank placeholder of that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

public static class Data
{
    public static string Folder;
    private static readonly Dictionary<string, UnityEngine.Object> placeholders = new Dictionary<string, UnityEngine.Object>();

    public static T Load<T>(string file)
    {
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Folder, file))))
        {
            return (T)Read(doc.RootElement, typeof(T));
        }
    }

    /// <summary>One blank asset per type and name, as one asset file would be shared.</summary>
    public static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return (T)Asset(typeof(T), name);
    }

    private static UnityEngine.Object Asset(Type type, string name)
    {
        string key = type.Name + "/" + name;
        UnityEngine.Object asset;
        if (!placeholders.TryGetValue(key, out asset))
        {
            asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            placeholders[key] = asset;
        }
        return asset;
    }

    private static object Read(JsonElement e, Type type)
    {
        if (e.ValueKind == JsonValueKind.Null)
        {
            return null;
        }
        if (type == typeof(string))
        {
            return e.GetString();
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, e.GetString());
        }
        if (type == typeof(bool))
        {
            return e.GetBoolean();
        }
        if (type.IsPrimitive)
        {
            return Convert.ChangeType(e.GetDouble(), type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && e.ValueKind == JsonValueKind.String)
        {
            return Asset(type, e.GetString());
        }
        if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (JsonElement item in e.EnumerateArray())
            {
                list.Add(Read(item, element));
            }
            if (!type.IsArray)
            {
                return list;
            }
            Array array = Array.CreateInstance(element, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
        object result = typeof(UnityEngine.ScriptableObject).IsAssignableFrom(type)
            ? UnityEngine.ScriptableObject.CreateInstance(type)
            : Activator.CreateInstance(type);
        foreach (JsonProperty p in e.EnumerateObject())
        {
            FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null)
            {
                throw new InvalidDataException(type.Name + " has no field " + p.Name);
            }
            f.SetValue(result, Read(p.Value, f.FieldType));
        }
        return result;
    }
}
