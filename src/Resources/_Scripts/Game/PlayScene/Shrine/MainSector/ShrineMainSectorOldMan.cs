/*
 * Plays a time-of-day clip on an old man NPC for callers of IAnimationNPC, which check
 * CanPlayAnimation and use the returned length.
 */
using Obmelia.Common;
using Obmelia.UI;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;


namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineMainSectorOldMan : SpotObject, IAnimationNPC
    {
        [SerializeField] public Animator _animator;

        public bool CanPlayAnimation => enabled && gameObject.activeInHierarchy;
        
        public float PlayAnimation()
        {
            int index = 0;
            var animations = _animator.runtimeAnimatorController.animationClips.Where(animation => animation != null).ToList();
            if (animations.Count == 0)
            {
                // With no clips, nothing plays and a length of 0 is returned.
                return 0;
            }
            else if (TimeUtil.CurrentTimeID == TimeID.Evening)
            {
                index = 1;
            }
            else if (TimeUtil.CurrentTimeID == TimeID.Night)
            {
                index = 2;
            }
            
            // First clip by day, second in the evening, third at night, clamped to the last clip;
            // e.g. two clips at night pick index 1.
            string selectedAnimation = animations[Mathf.Min(index, animations.Count - 1)].name;
            _animator.Play(selectedAnimation);
            return _animator.GetCurrentAnimatorStateInfo(0).length;
        }

        public override void Show() {}
    }
}
