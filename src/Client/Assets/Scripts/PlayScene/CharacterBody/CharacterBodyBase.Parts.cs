/*
 * Plays a named skin and animation on a character body's Spine skeleton and remembers that pair,
 * and refills the body's cached talk lines from TalkDialogueDatas. It also gives Heroine a date
 * button field and holds a shared 0.5 constant.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract partial class CharacterBodyBase
    {
        [SerializeField] public CharacterManager.Status ForceStatus = CharacterManager.Status.InGame;
        [SerializeField] public Spine.Unity.SkeletonAnimation _skeletonAnimation;
        public Spine.Unity.SkeletonAnimation SkeletonAnimation => _skeletonAnimation;

        public Transform CharacterBodyTransform => transform;

        // the clip the body shows now (skin and animation)
        public string CurrentSkin { get; private set; }
        public string CurrentAnimation { get; private set; }

        public void PlayClipImmediately(string skinName, string animationName, bool loop, int trackIndex)
        {
            // The skin and the slot setup pose are reset only when the skin name changes.
            // Replaying another animation in the same skin just sets it on the track.
            bool skinChanged = skinName != CurrentSkin;
            // Recorded even when there is no skeleton.
            CurrentSkin = skinName;
            CurrentAnimation = animationName;
            if (_skeletonAnimation != null && skinChanged)
            {
                _skeletonAnimation.Skeleton.SetSkin(skinName);
                _skeletonAnimation.Skeleton.SetSlotsToSetupPose();
            }
            if (_skeletonAnimation != null) _skeletonAnimation.AnimationState.SetAnimation(trackIndex, animationName, loop);
        }

        // Takes the current talk lines (they depend on the time of day and on favour)
        public void RefreshDialogues()
        {
            // Cleared first so the cache holds only the current lines. If TalkDialogueDatas is
            // null, the cache stays empty.
            _talkDialogueDatas.Clear();
            var lines = TalkDialogueDatas;
            if (lines != null) _talkDialogueDatas.AddRange(lines);
        }
    }

    public partial class Heroine
    {
        [SerializeField] public DateButton _dateButton;
    }

    public static class Consts
    {
        public static class Script
        {
            public const float _duration = 0.5f;
        }
    }
}
