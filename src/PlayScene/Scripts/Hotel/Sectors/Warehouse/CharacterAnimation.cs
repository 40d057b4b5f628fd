using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    // A party character's look: its skeleton, which way it faces, and the elevator walk-in it plays
    public class CharacterAnimation : MonoBehaviour
    {
        [SerializeField] public SkeletonGraphic _mainSkeletonGraphic;
        public Vector3 _elevatorTarget;

        public SkeletonGraphic MainSkeletonGraphic => _mainSkeletonGraphic;
        public Vector3 Position => transform.position;

        public void FlipX(bool flip) => _mainSkeletonGraphic.Skeleton.ScaleX = flip ? -1 : 1;

        // Walks into the elevator standing at the target
        public void PlayEnterElevatorAnimation(Vector3 target)
        {
            _elevatorTarget = target;
            _mainSkeletonGraphic.AnimationState.SetAnimation(0, "EnterElevator", false);
        }
    }
}
