/*
 * Plays a kitchen scene with its own BGM and records that it was seen. Play starts _bgm with 0.5,
 * then PlayKitchenEvent fades out, stores a callback that shows _eventKitchen, runs Aria with tips
 * kept visible, fades in, hides the kitchen and finishes.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using Obmelia.PlayScene;
using Obmelia.Sound;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TreasureEvent01_4 : MonoBehaviourEventBase
    {
        #region UnityEditor

        [SerializeField] public GameObject _eventKitchen;
        [Space]
        [SerializeField] public AudioClip _bgm;

        #endregion

        public override bool CanSet => true;
        public override void Init(EventID eventID)
        {
            // Keeps the kitchen hidden until the event's callback shows it.
            _eventKitchen.SetActive(false);
        }

        public override bool Activate() => true;
        public override bool Deactivate() => true;

        /// <summary>
        /// イベント本編。
        /// </summary>
        public override async UniTask Play(bool isGallery)
        {
            BGMManager.Instance.Play(_bgm, 0.5f);
            await PlayKitchenEvent();
            // The flag name is the class name, TreasureEvent01_4, and is set only after the
            // kitchen event returns without throwing.
            PlayScene.SaveData.EventData.SetFlag(GetType().Name);
        }

        public async UniTask PlayKitchenEvent()
        {
            await Fadeout(false);
            _animationAction = () =>
            {
                _eventKitchen.SetActive(true);
            };
            await Aria(tipsHide: false);
            await Fadein(false);
            _eventKitchen.SetActive(false);
            await FinishingAction();
        }
    }
}
