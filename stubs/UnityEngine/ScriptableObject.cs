// Stand-in for Unity's UnityEngine.ScriptableObject (the engine is not rebuilt here): a data asset;
// the scenes fill its fields from the JSON data files.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type);
            asset.name = type.Name;
            return asset;
        }
    }
}
