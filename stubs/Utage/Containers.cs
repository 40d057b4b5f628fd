// Stand-in for Utage (binary-serializable dictionaries, language manager base).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Utage
{
    [Serializable]
    public abstract class SerializableDictionaryBinaryIOKeyValue
    {
        public string Key { get; private set; }
        public void Init(string key) => Key = key;
        public virtual void Read(BinaryReader reader) => Key = reader.ReadString();
        public virtual void Write(BinaryWriter writer) => writer.Write(Key ?? "");
    }

    [Serializable]
    public class SerializableDictionaryBinaryIO<T> where T : SerializableDictionaryBinaryIOKeyValue, new()
    {
        public List<T> List { get; } = new List<T>();
        public int Count => List.Count;
        public T FindByKey(string key) => List.Find(x => x.Key == key);

        public void Add(T value)
        {
            List.RemoveAll(x => x.Key == value.Key);
            List.Add(value);
        }
    }

    [Serializable]
    public class DictionaryKeyValueBool : SerializableDictionaryBinaryIOKeyValue
    {
        public bool value;
        public DictionaryKeyValueBool() { }
        public DictionaryKeyValueBool(string key, bool value) => Init(key, value);

        public void Init(string key, bool value)
        {
            Init(key);
            this.value = value;
        }

        public override void Read(BinaryReader reader) { base.Read(reader); value = reader.ReadBoolean(); }
        public override void Write(BinaryWriter writer) { base.Write(writer); writer.Write(value); }
    }

    // Localized cells are named LocalizeColumnHeader + "<column>_<language>", e.g. "Text_English=...".
    public abstract class LanguageManagerBase : ScriptableObject
    {
        public static LanguageManagerBase Instance { get; set; }
        [SerializeField] public string LocalizeColumnHeader = "";
        [SerializeField] public bool DefaultLanguageIfEmpty = true;

        protected LanguageManagerBase() { Instance = this; }

        public string ParseCellLocalizesKey(StringGridRow row, string defaultColumnName) => defaultColumnName + "_" + StringGridSheet.Language;

        public virtual string ParseCellLocalizedText(StringGridRow row, string defaultColumnName)
        {
            if (StringGridSheet.Language.Length == 0) return row.Cells[defaultColumnName];
            string localized = row.Cells[LocalizeColumnHeader + ParseCellLocalizesKey(row, defaultColumnName)];
            if (localized.Length == 0 && (DefaultLanguageIfEmpty || !StringGridSheet.IsSupportLocalization(StringGridSheet.Language))) localized = row.Cells[defaultColumnName];
            return localized;
        }

        public virtual void OnRefreshCurrentLanguage() { }
    }
}
