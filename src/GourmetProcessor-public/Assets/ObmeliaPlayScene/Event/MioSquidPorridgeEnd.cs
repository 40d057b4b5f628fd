/*
 * Closes a Mio event in her room. Play walks the player to (-550, 1.8, 600), then runs two camera
 * transits from the house with a BGM change and swaps Mio's sprites before handing off to the next
 * event. Init and Deactivate turn all _timelyRefreshes off, and Activate turns them on and calls
 * ReplaceActor. Play reads _audioClips[0], _audioClips[1] and _timelyRefreshes[1], so each array
 * needs at least two entries.
 */
#nullable enable

using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using LibSound = Obmelia.SoundManager;

namespace Obmelia.PlayScene.Event
{
    public class MioSquidPorridgeEnd : MonoBehaviourEventBase
    {
        [SerializeField]
        public GameObject _eventMioRoom;
        [SerializeField]
        public GameObject _surprisedMio;
        [SerializeField]
        public GameObject _smileMio;
        [Space]
        [SerializeField]
        public GameObject[] _timelyRefreshes;

        #region IEventBase
        public override bool CanSet { get => _player != null; }

        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            foreach (var gameObject in _timelyRefreshes)
                gameObject?.SetActive(false);
        }

        public override bool Activate()
        {
            Deactivate(true);
            
            foreach (var gameObject in _timelyRefreshes)
                gameObject?.SetActive(true);

            ReplaceActor();

            return true;
        }

        public override bool Deactivate()
        {
            foreach (var gameObject in _timelyRefreshes)
                gameObject?.SetActive(false);

            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            #region ミオへ移動
            if (null != _player)
            {
                LibSound.SwitchBgm(_audioClips[0]);

                PlayManager.Instance.IsEventing = true;

                //情報通知を非表示にする
                PlayManager.Instance?.HideInformationNotice();

                //プレイヤーに数値をセットして処理を終了させる
                _player.StopMove = true;
                _player.IsActivateMove = false;
                // Bowstring is assigned while the player walks, and the state returns to Normal
                // once it arrives. The BGM switch and the event flag happen only when a player
                // exists.
                _player.SetAnimationState((int)Player.eAnimIndex.Normal);
                _player.AssignAnimationState((int)Player.eAnimIndex.Bowstring, true);

                //プレイヤーを特定の座標まで移動させ終わるのを待つ
                var endPosition = new Vector3(-550f, 1.8f, 600f);
                if (!_player.BeginMove(endPosition, Player.eMoveType.Left))
                    _player.Position = endPosition;
                await UniTask.WaitUntil(() => _player.Position == endPosition);

                _player.SetAnimationState((int)Player.eAnimIndex.Normal);
                _player.AssignAnimationState((int)Player.eAnimIndex.Normal, false);
            }
            #endregion

            #region ミオの部屋へ移動
            {
                // The surprised sprite stays hidden through the whole transit. It is turned back
                // on, with the smile sprite off, only after the fade to 100 has been awaited.
                _surprisedMio?.SetActive(false);

                await UniTask.Delay(200);

                Mio.Prioritye();

                LibSound.SwitchBgm(_audioClips[1], 4);
                await CameraController.Instance.TransitFromHouse(null, 3f, 5f, null, UniTask.DelayFrame(1), null);
                await CameraController.Instance.TransitFromHouse(null, 3.5f, 5f, null, UniTask.DelayFrame(1), null);
                // Switched off after both transits have been awaited and before the fade starts.
                _timelyRefreshes[1].SetActive(false);

                await LibSound.StartFadeBgm(100, 4, false, _cts.Token);
                _surprisedMio?.SetActive(true);
                _smileMio?.SetActive(false);
            }
            #endregion

            await UniTask.Delay(1000);

            await NextEvent(_eventData.NextEventID, isGallery);
            // Runs whether or not the player branch ran, so the flag is always recomputed from
            // UpdateEventing after the next event finishes.
            PlayManager.Instance.IsEventing = PlayManager.Instance.UpdateEventing();
        }
        #endregion
    }
}
