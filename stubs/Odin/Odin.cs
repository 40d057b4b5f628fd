// Stand-in for Odin Inspector / Odin Serializer (Sirenix.*): inspector attributes as no-ops, the serialized base classes, and the utility extensions the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Its body is empty, so only Unity's own serialization applies; Odin's SerializedMonoBehaviour
    /// also serializes members Unity cannot, such as dictionaries.
    /// </summary>
    public class SerializedMonoBehaviour : MonoBehaviour { }
    public class SerializedScriptableObject : ScriptableObject { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TitleAttribute : Attribute
    {
        public string Title { get; }
        public TitleAttribute(string title, string subtitle = null, int titleAlignment = 0, bool horizontalLine = true, bool bold = true) => Title = title;
    }
}

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute { }
}

namespace Sirenix.Utilities
{
    public static class LinqExtensions
    {
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
            return source;
        }

        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            int i = 0;
            foreach (var item in source) action(item, i++);
            return source;
        }
    }
}
