using object_data;
using Spine.Unity;
using UnityEngine;

namespace Constants.Gimmick
{
    // A figure of an event scene: its animation flow, its Spine animation, and whether it was added on top of the room
    public abstract class EventGimmick : MonoBehaviour
    {
        public readonly GimmickFlow Flow = new();
        public bool AddedMode;

        public GimmickFlow flow => Flow;
        /// <summary>
        /// Adds a SkeletonAnimation on the first read when none is present; later reads find it.
        /// </summary>
        public SkeletonAnimation Anim => TryGetComponent(out SkeletonAnimation anim) ? anim : gameObject.AddComponent<SkeletonAnimation>();

        public void ToAddedMode() => AddedMode = true;
    }
}
