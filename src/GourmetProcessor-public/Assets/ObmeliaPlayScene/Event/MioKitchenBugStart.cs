/*
 * Runs a scripted kitchen scene on the Mio map. Init and Activate put the kitchen sprites into
 * their starting poses, and Play drives the player and the Mio actor through a fixed series of
 * moves, messages, BGM fades and sprite swaps before handing off to the next event. Every player
 * move follows one pattern: call BeginMove toward a target, snap the position there if the move
 * cannot start, then await until the position equals the target. PlayManager.Instance.IsEventing
 * is set when Play starts and recomputed only after NextEvent returns. WalkPlayerAndMio is awaited
 * from Play and places the player itself before walking it.
 */
#nullable enable

using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using LibSound = Obmelia.SoundManager;

namespace Obmelia.PlayScene.Event
{
    public class MioKitchenBugStart : MonoBehaviourEventBase
    {
        [SerializeField]
        public GameObject _eventKitchen;
        [SerializeField]
        public GameObject _surprisedMio;
        [SerializeField]
        public GameObject _lookDownMio;
        [SerializeField]
        public GameObject _lookForwardMio;
        [SerializeField]
        public GameObject _standPlayer;
        [SerializeField]
        public GameObject _seeDownPlayer;
        [SerializeField]
        public GameObject _standFrontMioPlayer;

        /// <summary>
        /// These are readonly, so Unity does not serialize them and the inspector cannot change
        /// them. StartPosition is both where Play first walks the player and where it walks back to
        /// at the end, and Play's waits compare against these exact vectors.
        /// </summary>
        public readonly Vector3 StartPosition = new Vector3(0.21f, 1.8f, 950f);
        public readonly Vector3 SeeBugPosition = new Vector3(0.21f, 1.8f, 493f);

        #region IEventBase
        /// <summary>
        /// The event can be set only while a player reference exists, although Play still checks
        /// _player for null before each of its own moves.
        /// </summary>
        public override bool CanSet { get => _player != null; }

        /// <summary>
        /// Sets the pre-event pose: Mio faces forward and the player stands in front of her, with
        /// the surprised variants hidden; _lookDownMio and _eventKitchen are left as they are.
        /// </summary>
        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            _surprisedMio?.SetActive(false);
            _lookForwardMio?.SetActive(true);
            _standPlayer?.SetActive(false);
            _seeDownPlayer?.SetActive(false);
            _standFrontMioPlayer?.SetActive(true);
        }

        /// <summary>台所を表示する</summary>
        public override bool Activate()
        {
            // The flagged Deactivate overload runs first; the kitchen is then re-enabled and the
            // sprites are reset to the same pose Init sets.
            Deactivate(true);

            _eventKitchen?.SetActive(true);

            _surprisedMio?.SetActive(false);
            _lookForwardMio?.SetActive(true);
            _standPlayer?.SetActive(false);
            _seeDownPlayer?.SetActive(false);
            _standFrontMioPlayer?.SetActive(true);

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

            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            // Marks an event as in progress before any movement. UpdateEventing recomputes the
            // flag only after the next event has been awaited.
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
                if (!_player.BeginMove(StartPosition, Player.eMoveType.Left, HidePlateAndShowNotice))
                    _player.Position = StartPosition;
                // Unity's Vector3 == treats nearly equal vectors as equal, so the wait ends when
                // the move lands on StartPosition. When BeginMove returned false, the snapped
                // position satisfies it at once. HidePlateAndShowNotice is passed to BeginMove as
                // its third argument.
                await UniTask.WaitUntil(() => _player.Position == StartPosition);
            }
            #endregion

            #region 見つける
            {
                // WalkPlayerAndMio teleports the player to x -380 and leaves it at x -150, so the
                // next move to SeeBugPosition starts from there.
                await WalkPlayerAndMio();

                await UniTask.Delay(1000);
                
                string message = "ん～";
                // The float overload of Random.Range is cast to int, giving 1 through 9 and 10
                // only when the inclusive maximum 10f comes back exactly; the result is Show's
                // third argument.
                var mtext = communicator?.Show(MessageText.MessageType.Up, message, (int)UnityEngine.Random.Range(1, 10f));
                // Both calls are null-conditional, so without a communicator no message is shown
                // and nothing is wrapped.
                communicator?.WordWrap(mtext, 310f);

                if (null != _player)
                {
                    //プレイヤーに数値をセットして処理を終了させる
                    _player.StopMove = true;
                    _player.IsActivateMove = false;

                    //プレイヤーを特定の座標まで移動させ終わるのを待つ
                    if (!_player.BeginMove(SeeBugPosition, Player.eMoveType.Left))
                        _player.Position = SeeBugPosition;
                    await UniTask.WaitUntil(() => _player.Position == SeeBugPosition);
                }

                // The fade is awaited before the sprite swap, and _cts.Token is passed so the fade
                // can be cancelled through that source.
                await LibSound.StartFadeBgm(0, 2.5f, false, _cts.Token);

                await UniTask.Delay(500);

                // Switches to the discovery pose: Mio changes from facing forward to looking down
                // with the surprised sprite also on, and the player changes to looking down;
                // _standPlayer was already off.
                _lookForwardMio?.SetActive(false);
                _lookDownMio?.SetActive(true);
                _surprisedMio?.SetActive(true);
                _standPlayer?.SetActive(false);
                _seeDownPlayer?.SetActive(true);

                var mtext0 = communicator?.Show(MessageText.MessageType.Up, "うわぁ");
            }
            #endregion

            #region 台所から出る
            {
                // Hidden first, and the same BGM fade is awaited again before the player walks
                // right, back to StartPosition.
                _standFrontMioPlayer?.SetActive(false);

                await LibSound.StartFadeBgm(0, 2.5f, false, _cts.Token);

                await UniTask.Delay(1000);

                if (null != _player)
                {
                    //プレイヤーを特定の座標まで移動させ終わるのを待つ
                    if (!_player.BeginMove(StartPosition, Player.eMoveType.Right))
                        _player.Position = StartPosition;
                    await UniTask.WaitUntil(() => _player.Position == StartPosition);
                }

                // Returns to a neutral pose: the look-down and surprised sprites are hidden and
                // the standing player is shown, then the information notice hidden at the start of
                // Play is restored.
                _lookDownMio?.SetActive(false);
                _surprisedMio?.SetActive(false);
                _seeDownPlayer?.SetActive(false);
                _standPlayer?.SetActive(true);
                PlayManager.Instance?.ShowInformationNotice();
            }
            #endregion

            await UniTask.Delay(200);

            // NextEvent receives the ID from _eventData and the same gallery flag; IsEventing is
            // reset only once it has finished.
            await NextEvent(_eventData.NextEventID, isGallery);
            PlayManager.Instance.IsEventing = PlayManager.Instance.UpdateEventing();
        }
        #endregion

        #region WalkPlayerAndMio
        /// <summary>
        /// Ensures the Mio map is current, shows the Mio actor, places the player at (-380, 1.8,
        /// 850) and walks it to z 600. Mio then moves to x 275 while the BGM fades, and the player
        /// walks right to x -150 before a second message.
        /// </summary>
        public async UniTask WalkPlayerAndMio()
        {
            // The map switch is awaited only when it is needed, with IsActivatedNext passed
            // through; if Mio is already the current map it is skipped.
            if (LibMap.MapType.Mio != LibMap.CurrentMapType)
            {
                await LibMap.SwitchMap(LibMap.MapType.Mio, false, Activator.CreateInstance, IsActivatedNext);
            }

            var mioActor = Mio.MioObj;
            mioActor.Visible = true;
            PlayManager.Instance?.HidePlayer();

            if (null != _player)
            {
                // The moves below use _player without a null check, so this method depends on a
                // player being present, which CanSet requires.
                _player.Position = new Vector3(-380f, 1.8f, 850f);
            }

            #region プレイヤーを動かす
            HidePlateAndShowNotice();

            if (!_player.BeginMove(new Vector3(-380f, 1.8f, 600f), Player.eMoveType.Left))
                _player.Position = new Vector3(-380f, 1.8f, 600f);
            await UniTask.WaitUntil(() => _player.Position == new Vector3(-380f, 1.8f, 600f));
            #endregion

            #region メッセージ
            var mtext = communicator?.Show(MessageText.MessageType.Town, "'先輩、階段の隙間に虫が入り込んでませんか？'", 2);
            communicator?.WordWrap(mtext, 310f);
            #endregion

            #region 止まる
            // Mio moves to (275, 1.5, 600) over 2.5 with linear easing and the call is not
            // awaited. The local move function receives positions, writes each one to the actor,
            // and sets the scale to 2.5 once x is below 200.
            mioActor.Move(new Vector3(275f, 1.5f, 600), 2.5f, move, Ease.Linear, null);
            void move(Vector3 position)
            {
                mioActor.Position = position;
                if (position.x < 200f)
                    mioActor.Scale = new Vector3(2.5f, 2.5f, 1f);
            }

            await LibSound.StartFadeBgm(0, 2.5f, false, _cts.Token);
            #endregion

            #region プレイヤー移動
            if (!_player.BeginMove(new Vector3(-150f, 1.8f, 600), Player.eMoveType.Right))
                _player.Position = new Vector3(-150f, 1.8f, 600);
            await UniTask.WaitUntil(() => _player.Position == new Vector3(-150f, 1.8f, 600f));
            #endregion

            #region メッセージ
            mtext = communicator?.Show(MessageText.MessageType.Town, "'・・・黒い虫がいるわね'", 2);
            communicator?.WordWrap(mtext, 310f);
            #endregion

            #region アイコン表示
            // After 625 ms the player is hidden. HidePlayerAsync finishes its work before
            // returning, so its task needs no await.
            await UniTask.Delay(625);

            HidePlayerAsync();
            #endregion
        }

        /// <summary>
        /// Shows the information notice and hides the plate, then returns an already completed
        /// task. This lets it serve as a BeginMove callback and also be called directly.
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
