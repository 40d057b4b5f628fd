/*
 * Half-body portrait driven by a Spine skeleton. SetEmotion resets to the emotion's initial skin,
 * then applies the skin named after the emotion, falling back to the Basic entry's initial skin.
 * Show fades the graphic in, and the talk hooks are empty.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class HalfBodySpine : HalfBodyBase
    {
        [SerializeField] public SkeletonGraphic _skeletonGraphic;
        [Space]
        [SerializeField] public List<HalfBodySpineEmotionData> _emotionDatas;

        public HalfBodyEmotion _emotion;


        public override void SetEmotion(HalfBodyEmotion emotion)
        {
            _emotion = emotion;


            var current = _emotionDatas.Find(data => data.Emotion == emotion);
            var idle = _emotionDatas.Find(data => data.Emotion == HalfBodyEmotion.Basic);

            var initialSkin = _skeletonGraphic.Skeleton.Data.FindSkin(current.InitialSkin); // 기보 스킨으로 초기화
            _skeletonGraphic.Skeleton.SetSkin(initialSkin);

            // Skin names come from the enum name: an emotion value named X looks up "X Skin".
            var skinString = $"{_emotion} Skin";
            if (!_skeletonGraphic.Skeleton.Data.FindSkin(skinString).IfNotNull(out var skin))
            {
                Debug.LogWarning($"스킨 {skinString}을 Spine Data에서 찾을 수 없음.");

                skin = _skeletonGraphic.Skeleton.Data.FindSkin(idle.InitialSkin);
            }

            _skeletonGraphic.Skeleton.SetSkin(skin);
        }
        public override void Show(float duration)
        {
            gameObject.SetActive(true);

            // Tweens alpha from 0 to 1 whatever the current alpha is, keeping the RGB channels
            // unchanged.
            var tweener = DOVirtual.Float(0f, 1f, duration, alpha => _skeletonGraphic.color = new Color(_skeletonGraphic.color.r, _skeletonGraphic.color.g, _skeletonGraphic.color.b, alpha));
            tweener.SetEase(Ease.OutQuad);
        }
        
        public override void StartTalk()
        {
        }
        public override void StopTalk()
        {
        }
    }
}
