/*
 * Keeps reusable instances of a component type: idle ones sit inactive under trPoolObjectParent,
 * and handed-out ones are active and tracked until given back. Take reuses the last idle object or
 * calls Create. Create tries a per-call factory, then CreateObject, then instantiates prefab or a
 * Resources asset named PrefabName, and last builds an empty GameObject with the component.
 * Activate reparents, enables and records the object, and ReturnObject reverses that. Each getter
 * first drops destroyed objects from both lists. The many Get, Return and Spawn names lead into
 * these few paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia
{
    /// <summary>
    /// Static helpers that bypass the pool: both skip null and destroy the whole GameObject.
    /// </summary>
    public static class ObjectPool
    {
        // Destroys a pooled object that is not given back
        public static void Destroy(Component component)
        {
            if (component != null) Object.Destroy(component.gameObject);
        }

        public static void Destroy(GameObject gameObject)
        {
            if (gameObject != null) Object.Destroy(gameObject);
        }
    }

    // poolObjectList holds the idle objects, unPoolObjectList the ones in use
    public class ObjectPool<T> where T : Component
    {
        public List<T> poolObjectList = new();
        public List<T> unPoolObjectList = new();

        public T prefab;

        public Transform trPoolObjectParent;

        /// <summary>
        /// Only CreatePool and AssetInit set it, and nothing here reads it back.
        /// </summary>
        public int initPoolSize;

        // Parent of the objects in use (null: keep the pool parent)
        public Transform trActiveParent;

        /// <summary>
        /// Pool-wide factory, tried after a per-call factory and before the prefab.
        /// </summary>
        public Func<ObjectPool<T>, T> CreateObject;
        /// <summary>
        /// When set, it replaces Object.Destroy in DestroyAllFromSceneAfterClear.
        /// </summary>
        public Action<T> DestroyObject;
        public bool DontDestroyOnLoad;

        public readonly string PrefabName;
        /// <summary>
        /// Runs on each object before it is deactivated and reparented on return.
        /// </summary>
        public readonly Action<T> ObjectWillReturn;

        /// <summary>
        /// Leaves the prefab unset. Init, CreatePool or a prefab-taking Get must supply one, or
        /// Create falls back to PrefabName or an empty object.
        /// </summary>
        public ObjectPool() { }

        /// <summary>
        /// Note the order: parent is where handed-out objects go, and poolParent is where idle ones
        /// wait.
        /// </summary>
        public ObjectPool(T prefab, Transform parent, Transform poolParent) => Init(prefab, parent, poolParent);

        public ObjectPool(string prefabName, Action<T> objectWillReturn = null)
        {
            PrefabName = prefabName;
            ObjectWillReturn = objectWillReturn;
        }

        public void CreatePool(GameObject prefab, Transform trParent, int poolSize) => CreatePool(prefab.GetComponent<T>(), trParent, poolSize);

        public void CreatePool(T prefab, Transform trParent, int poolSize)
        {
            this.prefab = prefab;
            trPoolObjectParent = trParent;
            initPoolSize = poolSize;
            ResizePool(poolSize);
        }

        public void ResizePool(int poolSize)
        {
            // Counts idle and handed-out objects together and never shrinks. With 2 idle, 3 out
            // and poolSize 8, three new objects are created and go straight to the idle list.
            while (poolObjectList.Count + unPoolObjectList.Count < poolSize)
                ReturnObject(Create(null));
        }

        // Drops idle objects that were destroyed from outside
        public void RefreshPool()
        {
            // Unity's overloaded == reports destroyed objects as null, and these predicates catch
            // them.
            poolObjectList.RemoveAll(o => o == null);
            unPoolObjectList.RemoveAll(o => o == null);
        }

        public void Init(T prefab, Transform parent, Transform poolParent)
        {
            this.prefab = prefab;
            trActiveParent = parent;
            trPoolObjectParent = poolParent;
        }

        public void AssetInit(T prefab, int poolSize, Transform poolParent, Transform parent)
        {
            Init(prefab, parent, poolParent);
            initPoolSize = poolSize;
            ResizePool(poolSize);
        }

        public T GetObject(Transform parent) => Get(prefab, parent);

        public T GetObject() => Get();

        public T Get() => Take(null, trActiveParent);

        public T Get(Func<ObjectPool<T>, T> create) => Take(create, trActiveParent);

        public T Get(T prefab, Transform parent)
        {
            // The given prefab is used only when the pool has none yet.
            if (this.prefab == null) this.prefab = prefab;
            return Take(null, parent);
        }

        public T Get(Transform parent, T prefab) => Get(prefab, parent);

        public void Get(out T item, Transform parent, Vector3 localPosition, bool worldPositionStays)
        {
            // With no parent, Take leaves the object where it is. The object is enabled before it
            // is moved here.
            item = Take(null, null);
            item.transform.SetParent(parent, worldPositionStays);
            item.transform.localPosition = localPosition;
        }

        public T Spawn() => Get();

        // Reuses an idle object that passes the test, else creates one
        public T SpawnOrCreate(Func<T, bool> canReuse, Func<ObjectPool<T>, T> create)
        {
            RefreshPool();
            // Only idle objects are tested.
            var found = poolObjectList.Find(o => canReuse(o));
            // With no match, Take still pops the last idle object when any remain, and creates one
            // only when the idle list is empty.
            if (found == null) return Take(create, trActiveParent);
            poolObjectList.Remove(found);
            return Activate(found, trActiveParent);
        }

        // Hands an idle object (or null when none is left) to the callback; the caller creates one when null
        public void Fetch(Action<T> onFetch)
        {
            RefreshPool();
            T item = null;
            if (poolObjectList.Count > 0)
            {
                item = poolObjectList[0];   // the first given back: a list refilled in order gets each row its own object again
                poolObjectList.RemoveAt(0);
                // The object is recorded as in use but is neither enabled nor reparented. An
                // object the caller creates on null is tracked only once it is given back.
                unPoolObjectList.Add(item);
            }
            onFetch(item);
        }

        public void ReturnObject(GameObject unPooledObject) => ReturnObject(unPooledObject.GetComponent<T>());

        public void ReturnObject(T unPooledObject)
        {
            // A null object is ignored, and this also covers a GameObject without the component.
            if (unPooledObject == null) return;
            unPoolObjectList.Remove(unPooledObject);
            ObjectWillReturn?.Invoke(unPooledObject);
            unPooledObject.gameObject.SetActive(false);
            if (trPoolObjectParent != null) unPooledObject.transform.SetParent(trPoolObjectParent, false);
            // Returning the same object twice lists it once, though ObjectWillReturn runs both
            // times. With no pool parent, the object keeps its current parent.
            if (!poolObjectList.Contains(unPooledObject)) poolObjectList.Add(unPooledObject);
        }

        public void Return(T item) => ReturnObject(item);
        public void Despawn(T item) => ReturnObject(item);
        public void Free(T item) => ReturnObject(item);
        public void Set(T item) => ReturnObject(item);
        public void ReleaseObject(T item) => ReturnObject(item);

        public void ReturnAll(List<T> items)
        {
            // Iterating a copy lets items be unPoolObjectList itself, which ReturnObject removes
            // from.
            foreach (var item in items.ToArray()) ReturnObject(item);
            items.Clear();
        }

        // Moves the objects in use under another parent
        public void CopyTo(Transform parent)
        {
            trActiveParent = parent;
            foreach (var item in unPoolObjectList) item.transform.SetParent(parent, false);
        }

        // Destroys every object of the pool, in use or idle
        public void DestroyAllFromSceneAfterClear()
        {
            // Object.Destroy takes effect at the end of the frame, while the lists are emptied at
            // once.
            foreach (var item in poolObjectList) Destroy(item);
            foreach (var item in unPoolObjectList) Destroy(item);
            poolObjectList.Clear();
            unPoolObjectList.Clear();
        }

        T Take(Func<ObjectPool<T>, T> create, Transform parent)
        {
            RefreshPool();
            T item;
            if (poolObjectList.Count > 0)
            {
                // Last in, first out: the most recently returned object is reused first, unlike
                // Fetch, which takes the oldest.
                item = poolObjectList[^1];
                poolObjectList.RemoveAt(poolObjectList.Count - 1);
            }
            else item = Create(create);
            return Activate(item, parent);
        }

        T Activate(T item, Transform parent)
        {
            if (parent != null) item.transform.SetParent(parent, false);
            item.gameObject.SetActive(true);
            unPoolObjectList.Add(item);
            return item;
        }

        T Create(Func<ObjectPool<T>, T> create)
        {
            // Factory order is the argument, then CreateObject; if both give null, the prefab path
            // below runs.
            T item = create?.Invoke(this) ?? CreateObject?.Invoke(this);
            if (item == null)
            {
                // Resources.Load takes a path inside a Resources folder. With no prefab and no
                // PrefabName, source stays null.
                var source = prefab != null ? prefab : PrefabName != null ? Resources.Load<GameObject>(PrefabName)?.GetComponent<T>() : null;
                // Instantiated copies start under the idle parent. The empty fallback is named
                // PrefabName or the type name and starts at the scene root.
                item = source != null ? Object.Instantiate(source, trPoolObjectParent) : new GameObject(PrefabName ?? typeof(T).Name).AddComponent<T>();
            }
            if (DontDestroyOnLoad) Object.DontDestroyOnLoad(item.gameObject);
            return item;
        }

        void Destroy(T item)
        {
            if (item == null) return;
            if (DestroyObject != null) DestroyObject(item);
            else Object.Destroy(item.gameObject);
        }
    }
}
