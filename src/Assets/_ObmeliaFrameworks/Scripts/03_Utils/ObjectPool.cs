using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia
{
    public class ObjectPool<T> where T : Component
    {
        public List<T> poolObjectList = new();
        public List<T> unPoolObjectList = new();

        public T prefab;

        public Transform trPoolObjectParent;

        public int initPoolSize;

        public void CreatePool(GameObject prefab, Transform trParent, int poolSize)
        {
        }

        public void CreatePool(T prefab, Transform trParent, int poolSize)
        {
        }

        public void ResizePool(int poolSize)
        {
        }

        public void RefreshPool()
        {
        }

        public T GetObject(Transform parent) => default;

        public T GetObject() => default;

        public void ReturnObject(GameObject unPooledObject)
        {
        }

        public void ReturnObject(T unPooledObject)
        {
        }
    }
}
