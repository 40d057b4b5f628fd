/*
 * Provides the two repository shapes that every game-state store builds on, plus the JSON reader
 * they share. RepositoryBase<T> holds one record, and RepositoryBase<T, K> holds one record per
 * value of the enum K. Both load from a token that is either a JSON string or an inline object,
 * save as a JSON string, and hand out Clone copies from GetData. They differ on update: the single
 * form keeps the passed object, while the keyed form stores a clone and refuses unknown IDs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public interface IRepository
    {
        public void LoadData(JToken data);
        public string GetSaveData();
    }

    public interface IRepository<T> : IRepository where T : class, IDTO
    {
        public T GetData();
        public void UpdateData(T dto);
    }

    public interface IRepository<T, K> : IRepository where T : class, IDTO<K> where K : global::System.Enum
    {
        public Dictionary<K, T> GetData();
        public T GetData(K id);
        public void UpdateData(T dto);
    }

    public abstract class RepositoryBase<T> : IRepository<T> where T : class, IDTO, new()
    {
        #region Data
        /// <summary>
        /// Replaced wholesale by LoadData and UpdateData. Readers should use GetData, which returns
        /// a copy.
        /// </summary>
        public T data = new();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public T GetData()
        {
            // The copy is only as deep as T.Clone makes it, and the 'as T' cast gives null if
            // Clone returns a different IDTO type.
            return data.Clone() as T;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateData(T dto)
        {
            // The caller's object becomes the stored one with no copy, so editing it afterwards
            // changes the stored record.
            data = dto;
            SELREVANDebug.Log($"[{typeof(T).Name} Data Update] ");
        }
        #endregion

        #region SaveLoad
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void LoadData(JToken data)
        {
            if (data == null)
            {
                SELREVANDebug.Log($"{typeof(T).Name} | First Load Init Data!!");
                this.data = new T();
                return;
            }
            // A JSON null token makes Read return null, so the record falls back to a new T, just
            // as it does for a missing token.
            this.data = RepositoryJson.Read<T>(data) ?? new T();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual string GetSaveData()
        {
            // Serialises the whole record with default settings; fields marked JsonIgnore are left
            // out.
            return JsonConvert.SerializeObject(data);
        }
        #endregion


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void ShowAllData() 
        {
            SELREVANDebug.Log($"[{typeof(T).Name} Data Show]");
        }
    }

    public abstract class RepositoryBase<T, K> : IRepository<T, K> where T : class, IDTO<K>, new() where K : global::System.Enum
    {
        #region Data
        /// <summary>
        /// Empty until LoadData runs, so keyed lookups before a load fail.
        /// </summary>
        public Dictionary<K, T> data = new();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<K, T> GetData()
        {
            var dic = new Dictionary<K, T>();
            foreach (var pair in data)
            {
                var clone = (T)pair.Value.Clone();
                var key = pair.Key;
                dic.Add(key, clone);
            }

            return dic;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public T GetData(K id)
        {
            // Lookups succeed only for IDs that are present, which after any load means every
            // defined K value.
            if (data.ContainsKey(id) == false)
            {
                SELREVANDebug.LogError($"[{typeof(T).Name} 에 해당하는 데이터가 없음.] \n" +
                    $"=> ID : {id}");

                return null;
            }

            var dto = (T)data[id].Clone();

            return dto;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateData(T dto)
        {
            // This method can only replace entries. An ID absent from data logs an error and the
            // dto is dropped, so no new key appears outside LoadData.
            var id = dto.ID;

            if (data.ContainsKey(id) == false)
            {
                SELREVANDebug.LogError($"[{typeof(T).Name} 에 해당하는 데이터가 없음.] \n" +
                    $"=> ID : {id}");
                return;
            }

            SELREVANDebug.Log($"[{typeof(T).Name} Data Update] \n" +
                $"=> ID : {id}");

            // Stores a copy, so the caller can keep editing dto without touching the stored entry.
            var clone =(T) dto.Clone();

            data[id] = clone;
        }
        #endregion

        #region SaveLoad
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void LoadData(JToken data)
        {
            // one default entry per ID, then the saved entries over them
            this.data = new();
            // Each seed is built by deserialising an object that holds only the id, so the DTO's
            // field initialisers set every other field; for example, a SkillID seed gets Level 0
            // and Learned false. Enum values that share a number land on the same key through the
            // indexer, without an error.
            foreach (K id in global::System.Enum.GetValues(typeof(K)))
                this.data[id] = new JObject { ["id"] = JToken.FromObject(id) }.ToObject<T>();
            if (data == null)
            {
                SELREVANDebug.Log($"{typeof(T).Name} | First Load Init Data!!");
                return;
            }
            // A saved record replaces its seed whole, and IDs absent from the save keep their
            // seeded defaults.
            var saved = RepositoryJson.Read<Dictionary<K, T>>(data);
            if (saved != null)
                foreach (var pair in saved) this.data[pair.Key] = pair.Value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string GetSaveData()
        {
            return JsonConvert.SerializeObject(data);
        }
        #endregion

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void ShowAllData()
        {
            SELREVANDebug.Log($"[{typeof(T).Name} Data Show] - {data.Count}개");

            foreach (var pair in data)
            {
                SELREVANDebug.Log($"Key : {pair.Key}, Value : {pair.Value}");
            }
        }

    }

    // A repository's save entry is a JSON string (or an inline JSON object).
    public static class RepositoryJson
    {
        public static R Read<R>(JToken token) where R : class
        {
            // A string token is the nested JSON text written by GetSaveData and is parsed again;
            // an inline object converts directly, and a JSON null yields null. Callers handle a C#
            // null token before calling, since token.Type needs an instance.
            if (token.Type == JTokenType.String) return JsonConvert.DeserializeObject<R>((string)token);
            return token.Type == JTokenType.Null ? null : token.ToObject<R>();
        }
    }
}
