/*
 * Plays a shrine scene and records that it was seen. PlayKitchenEvent fades out, stores a callback
 * that shows _eventShrine, runs NextSceneEvent with tips kept visible, fades in, hides the shrine
 * and finishes. Play then sets a save flag named after the class. StopPlayer separately places the
 * player and switches the camera.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using Obmelia.PlayScene;
using Obmelia.Sound;
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TreasureEvent01_5 : MonoBehaviourEventBase
    {
        #region UnityEditor

        [SerializeField] public GameObject _eventShrine;
        [SerializeField] public GameObject _player;

        #endregion

        public Sequence _sequence = null;
        /// <summary>
        /// These are fixed world positions. CharacterSpotPosition and PlayerEntrancePosition hold
        /// the same point, (-89, 0.5, 0).
        /// </summary>
        public readonly Vector3 EntrancePosition = new Vector3(-93.374f, 3.338f, 0);
        public readonly Vector3 CharacterSpotPosition = new(-89f, 0.5f, 0f);
        public readonly Vector3 PlayerEntrancePosition = new(-89f, 0.5f, 0f);
        public readonly Vector3 PlayerCenterPosition = new(-86f, 0.5f, 0f);

        public override bool CanSet => true;
        public override void Init(EventID eventID)
        {
            _eventShrine.SetActive(false);
        }

        public override bool Activate() => true;
        public override bool Deactivate() => true;

        /// <summary>
        /// イベント本編。
        /// </summary>
        public override async UniTask Play(bool isGallery)
        {
            await PlayKitchenEvent();
            PlayScene.SaveData.EventData.SetFlag(GetType().Name);
        }

        public async UniTask PlayKitchenEvent()
        {
            await Fadeout(false);
            _animationAction = () =>
            {
                _eventShrine.SetActive(true);
            };
            await NextSceneEvent(tipsHide: false);
            await Fadein(false);
            _eventShrine.SetActive(false);
            await FinishingAction();
        }

        public void StopPlayer()
        {
            // Moves the player to (-89, 0.5, 0). It then sets the default blend time of the brain
            // for priority range index 1 to 2 before switching to virtual camera 1.
            _player.gameObject.transform.position = PlayerEntrancePosition;
            PlayScene.ProCamera.GetPriorityBrain(_proCamera.VirtualCameraPriorityRanges[1])._defaultBlend.Time = 2f;
            PlayScene.ProCamera.SwitchToVirtualCamera(1);
        }
    }
}
