/*
 * Drives a SkeletonAnimation by enum ID. _animationDatas maps each ID to a Spine animation name
 * and a track. PlayAnimation starts the named animation and waits out its length, StopAnimation
 * clears every listed track that is showing it, and Show and Hide tween the skeleton alpha over 2
 * s.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    [RequireComponent(typeof(SkeletonAnimation))]
    public class PeepSpineObject<T> : MonoBehaviour where T : Enum
    {
        [SerializeField] public List<SpineAnimationData<T>> _animationDatas;

        /// <summary>
        /// RequireComponent only ensures that the component exists; this field still has to be
        /// assigned.
        /// </summary>
        public SkeletonAnimation skeletonAnimation;

        public SkeletonAnimation SkeletonAnimation => skeletonAnimation;

        public Sequence _sequence;

        public void Show()
        {
            DOTween.To((v) => skeletonAnimation.skeleton.A = v, 0f, 1f, 2f);
        }

        public void Hide()
        {
            DOTween.To((v) => skeletonAnimation.skeleton.A = v, 1f, 0f, 2f);
        }

        public async UniTask PlayAnimation(T animationID, bool loop = false)
        {
            SpineAnimationData<T> animationData = _animationDatas.FirstOrDefault(data => data._animationID.Equals(animationID));

            // Always uses track 0, not the entry's _trackIndex.
            Spine.TrackEntry track0 = skeletonAnimation.AnimationState.SetAnimation(0, animationData._animationName, loop);

            // Waits AnimationEnd seconds once, so with loop set it still returns after one pass
            // while the animation keeps looping.
            await UniTask.WaitForSeconds(track0.AnimationEnd, cancellationToken: this.GetCancellationTokenOnDestroy());
        }

        public void StopAnimation(T animationID)
        {
            SpineAnimationData<T> animationData = _animationDatas.FirstOrDefault(data => data._animationID.Equals(animationID));

            // Scans the track of every entry and clears, with zero mix, any whose current
            // animation has the looked-up name.
            for (int index = 0; index < _animationDatas.Count; index++)
            {
                SpineAnimationData<T> data = _animationDatas[index];

                Spine.TrackEntry current = skeletonAnimation.AnimationState.GetCurrent(data._trackIndex);

                if (current != null && current.Animation.Name == animationData._animationName)
                {
                    skeletonAnimation.AnimationState.SetEmptyAnimation(data._trackIndex, 0f);
                }
            }
        }
    }
}
