/*
 * A dictionary type for Unity serialization, with helpers that copy, look up and iterate its
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Obmelia
{
    [Serializable]
    public class SerializedDictionary<TKey, TValue> : UnitySerializedDictionary<TKey, TValue>
    {
        public SerializedDictionary() { }

        /// <summary>
        /// Returns the same object, typed as a plain Dictionary.
        /// </summary>
        public Dictionary<TKey, TValue> AsTable() => this;

        public TValue GetValueOrDefault(TKey key) => TryGetValue(key, out var value) ? value : default;

        public bool KeyExists(TKey key) => ContainsKey(key);

        /// <summary>
        /// Iterates a copy, so the action may add or remove entries.
        /// </summary>
        public void ForEach(Action<TKey, TValue> action) { foreach (var pair in this.ToList()) action(pair.Key, pair.Value); }

        // Writes the serialized key/value lists and returns the pairs
        public List<KeyValuePair<TKey, TValue>> Serialize()
        {
            // Keys and Values enumerate in the same order, so index i of both lists belongs to one
            // entry.
            _keyDatas = new List<TKey>(Keys);
            _valueDatas = new List<TValue>(Values);
            return this.ToList();
        }

        public IReadOnlyDictionary<TNewKey, TNewValue> ToReadOnlyDictionary<TNewKey, TNewValue>(
            Func<KeyValuePair<TKey, TValue>, TNewKey> keySelector, Func<KeyValuePair<TKey, TValue>, TNewValue> valueSelector)
            => this.ToDictionary(keySelector, valueSelector);
    }
}
