/*
 * Plays the start of the spaceship room event by swapping which of five pose objects is active
 * from frame to frame, then loads the CloudSky scene. PlayMain drives the gimmicks on the playing
 * Asami, sitting player, provoking Asami and standing player to the end of their flows and stops
 * their bone updates. It toggles the objects over several frames, repeats that setup, records
 * IsSapceShipStartEvent and starts the load without awaiting it. It then shows the standing player
 * for one more frame and leaves only the playing Asami active. _turnHeadAsami is set inactive at
 * every swap.
 */
using System;
using UnityEngine;
using Cysharp.Threading.Tasks;
using Facepunch.Steamworks;
using UnityEngine.Events;
using Constants.Gimmick;
using static UnityEngine.GridBrushBase;
using Tuning.Character.Enemy;
using object_data;


namespace Obmelia.PlayScene.Event
{
    public class AsamiSpaceShipStart : AsamiRoomEventBase
    {
        [SerializeField] public GameObject _eventAsamiRoom;
        [SerializeField] public GameObject _playingAsami;
        [SerializeField] public GameObject _turnHeadAsami;
        [SerializeField] public GameObject _provokeAsami;
        [SerializeField] public GameObject _sitPlayer;
        [SerializeField] public GameObject _standPlayer;

        // 終了可能かどうか
        public override bool CanSet => Player.IsValid() && !_eventAsamiRoom.IsUnityNull();

        /*-------------------------------------------------------------------------/
        // 初期化
        //-------------------------------------------------------------------------*/

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        /*-------------------------------------------------------------------------/
        // アクティベート関連
        //-------------------------------------------------------------------------*/

        // イベント有効化
        public override bool Activate()
        {
            bool isSuccess = base.Activate();
            if (!isSuccess) return false;

            if (Player == null) return false;

            _eventAsamiRoom.SetActive(true);

            return true;
        }

        // イベント終了
        public override bool Deactivate()
        {
            bool isSuccess = base.Deactivate();
            if (!isSuccess) return false;

            _eventAsamiRoom.SetActive(false);

            return true;
        }

        /*-------------------------------------------------------------------------/
        // プレイ関連
        //-------------------------------------------------------------------------*/

        // ギャラリーもあり
        public override async UniTask Play(bool isGallery)
        {
            _eventAsamiRoom.SetActive(true);
            // Flip is set to false here, where the galaxy-star start event sets it to true.
            Player.BodyObject.Flip = false;

            await PlayMain();
        }

        // メイン
        public async UniTask PlayMain()
        {
            // Every object except _sitPlayer starts hidden, so the setups below run while only the
            // sitting player is shown.
            _standPlayer.SetActive(false);
            _provokeAsami.SetActive(false);
            _playingAsami.SetActive(false);
            _turnHeadAsami.SetActive(false);
            _sitPlayer.SetActive(true);

            var play = _playingAsami.GetComponent<AsamiPlayingEventGimmick>();
            // The playing gimmick's flow jumps to its end, its accessory is turned off and
            // SetPreventUpdateAllBone(true) stops its bone updates. The other three gimmicks also
            // get ToAddedMode and one ProcessNext after ToEnd.
            play.flow.ToEnd();
            play.OffAccessory();
            play.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);

            var sit = _sitPlayer.GetComponent<PlayerSitEventGimmick>();
            // ToAddedMode acts on the same component already held in sit, because GetComponent
            // returns the first PlayerSitEventGimmick on the object.
            _sitPlayer.GetComponent<PlayerSitEventGimmick>().ToAddedMode();
            sit.Flow.ToEnd();
            sit.Flow.ProcessNext();
            sit.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);

            var pro = _provokeAsami.GetComponent<AsamiProvokeEventGimmick>();
            _provokeAsami.GetComponent<AsamiProvokeEventGimmick>().ToAddedMode();
            pro.flow.ToEnd();
            pro.flow.ProcessNext();
            pro.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);

            var stand = _standPlayer.GetComponent<PlayerStandEventGimmick>();
            _standPlayer.GetComponent<PlayerStandEventGimmick>().ToAddedMode();
            stand.Flow.ToEnd();
            stand.Flow.ProcessNext();
            stand.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);

            _standPlayer.SetActive(false);
            _provokeAsami.SetActive(false);
            _playingAsami.SetActive(false);
            _turnHeadAsami.SetActive(false);
            // The standing flow is reset to its start while hidden. The next frame hides
            // _sitPlayer too, so all five objects are inactive when the sit flow steps back and
            // forward again.
            _standPlayer.GetComponent<PlayerStandEventGimmick>().Flow.ToStart();
            await UniTask.NextFrame();
            _sitPlayer.SetActive(false);

            var flow = _sitPlayer.GetComponent<PlayerSitEventGimmick>().Flow;
            flow.ProcessPrev();
            flow.ProcessNext();

            // For one frame only the standing player is shown, with its flow at the start; after
            // that, only the sitting player is shown again.
            _standPlayer.SetActive(true);
            _provokeAsami.SetActive(false);
            _playingAsami.SetActive(false);
            _turnHeadAsami.SetActive(false);
            _sitPlayer.SetActive(false);
            _standPlayer.GetComponent<PlayerStandEventGimmick>().Flow.ToStart();
            await UniTask.NextFrame();
            _standPlayer.SetActive(false);
            _provokeAsami.SetActive(false);
            _playingAsami.SetActive(false);
            _turnHeadAsami.SetActive(false);
            _sitPlayer.SetActive(true);

            play = _playingAsami.GetComponent<AsamiPlayingEventGimmick>();

            // This is a second pass of the same setup, except that the playing gimmick now also
            // gets ToAddedMode before its flow is ended.
            play.ToAddedMode();
            play.flow.ToEnd();
            play.OffAccessory();
            play.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);

            sit = _sitPlayer.GetComponent<PlayerSitEventGimmick>();
            _sitPlayer.GetComponent<PlayerSitEventGimmick>().ToAddedMode();
            sit.Flow.ToEnd();
            sit.Flow.ProcessNext();
            sit.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);

            pro = _provokeAsami.GetComponent<AsamiProvokeEventGimmick>();
            _provokeAsami.GetComponent<AsamiProvokeEventGimmick>().ToAddedMode();
            pro.flow.ToEnd();
            pro.flow.ProcessNext();
            pro.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);

            stand = _standPlayer.GetComponent<PlayerStandEventGimmick>();
            _standPlayer.GetComponent<PlayerStandEventGimmick>().ToAddedMode();
            stand.Flow.ToEnd();
            stand.Flow.ProcessNext();
            stand.Anim.CurrentSkeleton.SetPreventUpdateAllBone(true);


            // The save flag is written, and one frame passes before the load is started.
            Option.SaveData.SaveAsamiEvent.IsSapceShipStartEvent = true;
            await UniTask.NextFrame();


            // シーン遷移演出
            ChangeSceneCloudSky().Forget();

            // シーン遷移時演出
            _standPlayer.SetActive(true);
            _provokeAsami.SetActive(false);
            _playingAsami.SetActive(false);
            _turnHeadAsami.SetActive(false);
            _sitPlayer.SetActive(false);

            // ChangeSceneCloudSky waits a frame before it requests the load. Showing the standing
            // player with OnBodyActive and the final swap to the playing Asami therefore happen
            // around the time of that request.
            _standPlayer.GetComponent<PlayerStandEventGimmick>().Flow.ToStart();
            _standPlayer.GetComponent<PlayerStandEventGimmick>().OnBodyActive();
            await UniTask.NextFrame();
            _standPlayer.SetActive(false);
            _playingAsami.SetActive(true);
            _provokeAsami.SetActive(false);
            _turnHeadAsami.SetActive(false);
            _sitPlayer.SetActive(false);
        }

        // シーン遷移演出
        public async UniTask ChangeSceneCloudSky()
        {
            // シーン遷移
            await UniTask.NextFrame();
            // The fade and load are not awaited, so ChangeSceneCloudSky completes right after
            // issuing the request.
            LoadSceneHelper.FadeLoadSceneWithLoading("CloudSky").Forget();
        }
    }
}
