// Stand-in for spine-unity (namespace Spine.Unity): skeleton components as state holders whose AnimationState runs on the frame loop.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        [NonSerialized] SkeletonData _data;
        /// <summary>
        /// This returns empty data named after the asset instead of reading the skeleton JSON or
        /// binary that a spine-unity data asset loads.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet) => _data ??= new SkeletonData { Name = name };
    }

    // Shared state of the skeleton components (Skeleton + AnimationState built from the data asset).
    public abstract class SkeletonComponent : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public float timeScale = 1f;
        public bool valid;
        Skeleton _skeleton;
        AnimationState _state;
        int _ownerId;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;
        public Skeleton skeleton { get { Initialize(false); return _skeleton; } }
        public Skeleton Skeleton => skeleton;
        protected AnimationState State { get { Initialize(false); return _state; } }

        public virtual void Initialize(bool overwrite)
        {
            // _ownerId differs after Instantiate copied the fields: the copy builds its own skeleton
            if (_skeleton != null && _ownerId == GetInstanceID() && !overwrite) return;
            // With no data asset, one is created and the component still becomes valid, whereas
            // spine-unity leaves a component without a data asset uninitialised and not valid.
            if (skeletonDataAsset == null) { skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>(); skeletonDataAsset.name = name; }
            var data = skeletonDataAsset.GetSkeletonData(true);
            _skeleton = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName)) _skeleton.SetSkin(data.FindSkin(initialSkinName));
            _state = new AnimationState(data);
            _ownerId = GetInstanceID();
            valid = true;
        }

        protected void Update()
        {
            if (_state != null && _ownerId == GetInstanceID()) _state.Update(Time.deltaTime * timeScale);
        }
    }

    public class SkeletonRenderer : SkeletonComponent { }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public bool loop;
        public AnimationState state => State;
        public AnimationState AnimationState => State;

        public string AnimationName
        {
            get => State.GetCurrent(0)?.Animation.Name;
            set { if (string.IsNullOrEmpty(value)) State.ClearTrack(0); else State.SetAnimation(0, value, loop); }
        }
    }

    public class SkeletonMecanim : SkeletonRenderer { }

    public class SkeletonGraphic : SkeletonComponent
    {
        public Color color = Color.white;
        public AnimationState AnimationState => State;
    }

    public class SkeletonPartsRenderer : MonoBehaviour
    {
        public delegate void SkeletonPartsRendererDelegate(SkeletonPartsRenderer skeletonPartsRenderer);
        public event SkeletonPartsRendererDelegate OnMeshAndMaterialsUpdated;

        // The parts are re-rendered every frame.
        protected void LateUpdate() => OnMeshAndMaterialsUpdated?.Invoke(this);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : PropertyAttribute
    {
        public SpineEvent(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false, bool audioOnly = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : PropertyAttribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSkin : PropertyAttribute
    {
        public SpineSkin(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false, bool defaultAsEmptyString = false) { }
    }
}

namespace Spine.Unity.AttachmentTools
{
    // Imported by the game; none of its members are called.
    public static class AtlasUtilities { }
}
