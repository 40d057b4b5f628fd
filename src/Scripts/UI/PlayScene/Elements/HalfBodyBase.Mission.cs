using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // The half-body picture the mission panel slides in for a mission
    public abstract partial class HalfBodyBase
    {
        [SerializeField] public RectTransform _panel;
        [SerializeField] public Image _image;
        [SerializeField] public bool _useIconPosture;
        [SerializeField] public HalfBodyObject _halfBodyObjectPrefab;
        public HalfBodyObject _halfBodyObject;
        public int _missionID;

        // Prefabs by mission, registered by the scene
        public static readonly Dictionary<MissionID, HalfBodyBase> Prefabs = new();

        public static bool TryGet(MissionID missionID, out HalfBodyBase prefab) => Prefabs.TryGetValue(missionID, out prefab) && prefab != null;
    }

    public class HalfBodyObject : MonoBehaviour { }

    // One pool per prefab type, shared by the panels
    public static class PoolAccessor<T> where T : Component
    {
        static readonly ObjectPool<T> Pool = new();

        public static T GetObject(T prefab, Transform parent) => Pool.Get(prefab, parent);

        public static void ReleaseObject(T item)
        {
            if (item != null) Pool.ReturnObject(item);
        }
    }
}
