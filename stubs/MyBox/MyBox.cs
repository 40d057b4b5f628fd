// Stand-in for MyBox: the inspector attribute (no-op) and the collection extension the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyBox
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ConditionalFieldAttribute : PropertyAttribute
    {
        /// <summary>
        /// Arguments are ignored; MyBox shows the field only when the condition holds.
        /// </summary>
        public ConditionalFieldAttribute(string fieldToCheck, bool inverse = false, params object[] compareValues) { }
    }

    public static class MyCollections
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
    }
}
