/*
 * Carries a Dictionary through Unity serialization: its keys and values are copied into two
 * parallel lists before saving, and the entries are rebuilt from them after loading.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

public abstract class UnitySerializedDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField]
    [HideInInspector]
    public List<TKey> _keyDatas;

    [SerializeField]
    [HideInInspector]
    public List<TValue> _valueDatas;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        Clear();
        if (_keyDatas == null || _valueDatas == null) return;

        // Pairs match by index, so entries past the end of the shorter list are dropped.
        for (int i = 0; i < _keyDatas.Count && i < _valueDatas.Count; i++)
        {
            if (_keyDatas[i] == null) continue;
            // Null keys are skipped, and the indexer lets a repeated key keep its last value
            // instead of throwing.
            this[_keyDatas[i]] = _valueDatas[i];
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        _keyDatas = new List<TKey>(Keys);
        _valueDatas = new List<TValue>(Values);
    }
}
