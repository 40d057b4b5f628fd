using System;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Obmelia
{
    [Serializable]
    public class SerializedDictionary<TKey, TValue> : UnitySerializedDictionary<TKey, TValue>
    {
        public SerializedDictionary() { }
    }
}
