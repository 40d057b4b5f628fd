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

    public interface IRepository<T, K> : IRepository where T : class, IDTO<K> where K : System.Enum
    {
        public Dictionary<K, T> GetData();
        public T GetData(K id);
        public void UpdateData(T dto);
    }

    public abstract class RepositoryBase<T> : IRepository<T> where T : class, IDTO, new()
    {
        #region Data
        public T data = new();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public T GetData()
        {
            return data.Clone() as T;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateData(T dto)
        {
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
                return;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual string GetSaveData()
        {
            return null;
        }
        #endregion


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void ShowAllData() 
        {
            SELREVANDebug.Log($"[{typeof(T).Name} Data Show]");
        }
    }

    public abstract class RepositoryBase<T, K> : IRepository<T, K> where T : class, IDTO<K>, new() where K : System.Enum
    {
        #region Data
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
            var id = dto.ID;

            if (data.ContainsKey(id) == false)
            {
                SELREVANDebug.LogError($"[{typeof(T).Name} 에 해당하는 데이터가 없음.] \n" +
                    $"=> ID : {id}");
                return;
            }

            SELREVANDebug.Log($"[{typeof(T).Name} Data Update] \n" +
                $"=> ID : {id}");

            var clone =(T) dto.Clone();

            data[id] = clone;
        }
        #endregion

        #region SaveLoad
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual void LoadData(JToken data)
        {
            if (data == null)
            {
                SELREVANDebug.Log($"{typeof(T).Name} | First Load Init Data!!");
                return;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string GetSaveData()
        {
            return null;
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
}
