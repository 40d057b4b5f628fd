/*
 * Starts a Mio event in the kitchen. Init and Activate put Mio in the thinking pose and seat the
 * player, and Play walks the player toward (-350, 1.8, -100), handing WalkPlayerAndMio to
 * BeginMove as its callback. WalkPlayerAndMio holds the scene: it makes sure the Mio map is
 * current, teleports the player, walks it left, moves the Mio actor while the BGM fades, walks the
 * player on, and shows two messages before hiding the player. Play awaits NextEvent and then
 * recomputes IsEventing from PlayManager.
 */
#nullable enable

using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using LibSound = Obmelia.SoundManager;

namespace Obmelia.PlayScene.Event
{
    public class MioRabbitFoodStart : MonoBehaviourEventBase
    {
        [SerializeField]
        public GameObject _eventKitchen;
        [SerializeField]
        public GameObject _happyMio;
        [SerializeField]
        public GameObject _normalMio;
        [SerializeField]
        public GameObject _thinkingMio;
        [SerializeField]
        public GameObject _standPlayer;
        [SerializeField]
        public GameObject _sitPlayer;

        #region IEventBase
        public override bool CanSet { get => _player != null; }

        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            _happyMio?.SetActive(false);
            _normalMio?.SetActive(false);
            _thinkingMio?.SetActive(true);
            _standPlayer?.SetActive(false);
            _sitPlayer?.SetActive(true);
        }

        /// <summary>台所を表示する</summary>
        public override bool Activate()
        {
            // Calls the flagged Deactivate overload first, then re-enables the kitchen and repeats
            // the pose Init sets.
            Deactivate(true);

            _eventKitchen?.SetActive(true);

            _happyMio?.SetActive(false);
            _normalMio?.SetActive(false);
            _thinkingMio?.SetActive(true);
            _standPlayer?.SetActive(false);
            _sitPlayer?.SetActive(true);

            CameraController.Instance?.SetHouseCamera((c) =>
            {
                c.SetDefault();
            });

            LibMap.SwitchMap(LibMap.MapType.Mio, false, Activator.CreateInstance);

            return true;
        }

        /// <summary>台所を非表示にする</summary>
        public override bool Deactivate()
        {
            _eventKitchen?.SetActive(false);

            return false;
        }

        public override async UniTask Play(bool isGallery)
        {
            PlayManager.Instance.IsEventing = true;

            #region キッチンへ移動
            if (null != _player)
            {
                //情報通知を非表示にする
                PlayManager.Instance?.HideInformationNotice();

                //プレイヤーに数値をセットして処理を終了させる
                _player.StopMove = true;
                _player.IsActivateMove = false;

                //プレイヤーを特定の座標まで移動させ終わるのを待つ
                var endPosition = new Vector3(-350f, 1.8f, -100f);
                if (!_player.BeginMove(endPosition, Player.eMoveType.Left, WalkPlayerAndMio))
                    _player.Position = endPosition;
                // The wait ends on Unity's approximate Vector3 equality with endPosition, or at
                // once when BeginMove returned false and the position was snapped.
                await UniTask.WaitUntil(() => _player.Position == endPosition);
            }
            #endregion

            await UniTask.Delay(200);

            await NextEvent(_eventData.NextEventID, isGallery);
            PlayManager.Instance.IsEventing = PlayManager.Instance.UpdateEventing();
        }
        #endregion

        #region WalkPlayerAndMio
        public async UniTask WalkPlayerAndMio()
        {
            // The map switch is awaited only when Mio is not already the current map;
            // IsActivatedNext is passed through.
            if (LibMap.MapType.Mio != LibMap.CurrentMapType)
            {
                await LibMap.SwitchMap(LibMap.MapType.Mio, false, Activator.CreateInstance, IsActivatedNext);
            }

            var mioActor = Mio.MioObj;
            mioActor.Visible = true;
            PlayManager.Instance?.HidePlayer();

            if (null != _player)
            {
                // The player is placed at x 800 and then walked left to x 280 before the first
                // message. The moves use _player without a null check, so a player must exist, as
                // CanSet requires.
                _player.Position = new Vector3(800f, 1.8f, -200f);
            }

            #region プレイヤーを動かす
            HidePlateAndShowNotice();

            var playerEndPosition = new Vector3(280f, 1.8f, -200);
            if (!_player.BeginMove(playerEndPosition, Player.eMoveType.Left))
                _player.Position = playerEndPosition;
            await UniTask.WaitUntil(() => _player.Position == playerEndPosition);
            #endregion

            #region メッセージ
            var mtext = communicator?.Show(MessageText.MessageType.Town, "'お～い、ムギ～'", 2);
            communicator?.WordWrap(mtext, 310f);
            #endregion

            #region 止まる
            // Mio moves to (130, 1.5, -210) over 2.5 with linear easing and the call is not
            // awaited. The local move function writes each received position and sets the scale to
            // 2.5 once x is below 200.
            mioActor.Move(new Vector3(130f, 1.5f, -210), 2.5f, move, Ease.Linear, null);
            void move(Vector3 position)
            {
                mioActor.Position = position;
                if (position.x < 200f)
                    mioActor.Scale = new Vector3(2.5f, 2.5f, 1f);
            }

            await LibSound.StartFadeBgm(0, 2.5f, false, _cts.Token);
            #endregion

            #region プレイヤー移動
            // Walks the player on from x 280 to x -260 with the Right move type, after the BGM
            // fade has been awaited.
            var playeEndPosition = new Vector3(-260f, 1.8f, -200);
            if (!_player.BeginMove(playeEndPosition, Player.eMoveType.Right))
                _player.Position = playeEndPosition;
            await UniTask.WaitUntil(() => _player.Position == playeEndPosition);
            #endregion

            #region メッセージ
            mtext = communicator?.Show(MessageText.MessageType.Town, "'ムギ～♪'", 2);
            communicator?.WordWrap(mtext, 310f);
            #endregion

            #region アイコン表示
            // After 625 ms the player is hidden through HidePlayerAsync, which returns an already
            // completed task.
            await UniTask.Delay(625);

            HidePlayerAsync();
            #endregion
        }

        /// <summary>
        /// Completes synchronously: it shows the information notice, hides the plate when
        /// _screens.Plate is set, and returns a completed task so it can be used where a UniTask is
        /// expected.
        /// </summary>
        public UniTask HidePlateAndShowNotice()
        {
            PlayManager.Instance?.ShowInformationNotice();

            _screens.Plate?.SetActive(false);

            return UniTask.CompletedTask;
        }

        public static UniTask HidePlayerAsync()
        {
            PlayManager.Instance?.HidePlayer();

            return UniTask.CompletedTask;
        }
        #endregion
    }
}
