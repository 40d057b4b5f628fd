/*
 * Plays the start of the galaxy-star room event. It shows the event room, flips the player's body
 * and hides the sitting Asami. It then shows the playing Asami for one frame with its flow jumped
 * to the end, records IsGalaxyStarStartEvent, moves the player and loads AsamiSpaceShip. Unlike
 * the end event, the transition is started with Forget, so Play finishes before the player move
 * and the scene load.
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
    public class AsamiGalaxyStarStart : AsamiRoomEventBase
    {
        [SerializeField] public GameObject _eventAsamiRoom;
        [SerializeField] public GameObject _playingAsami;
        [SerializeField] public GameObject _sitAsami;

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

            // This runs only after base.Activate has succeeded, so a false here leaves the base's
            // work already done.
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
            Player.BodyObject.Flip = true;
            // _sitAsami is hidden both through CallAsync here and directly at the start of
            // PlayMain.
            CallAsync(() => _sitAsami.SetActive(false));
            await PlayMain();
        }

        // メイン
        public async UniTask PlayMain()
        {
            _sitAsami.SetActive(false);
            _playingAsami.SetActive(true);
            // The playing Asami stays active for one frame with its flow at the end. Both Asami
            // objects are then hidden for another frame before the save flag is written.
            _playingAsami.GetComponent<AsamiPlayingEventGimmick>().flow.ToEnd();
            await UniTask.NextFrame();
            _sitAsami.SetActive(false);
            _playingAsami.SetActive(false);
            await UniTask.NextFrame();
            Option.SaveData.SaveAsamiEvent.IsGalaxyStarStartEvent = true;

            // シーン遷移演出
            ChangeSceneAsamiSpaceShip().Forget();
        }

        // シーン遷移演出
        public async UniTask ChangeSceneAsamiSpaceShip()
        {
            // The target keeps the player's current z. After the move to x 1317, y 360.75 with
            // duration argument 5 completes, a 0.7 wait passes and then the load is requested.
            await Player.transform.To(new Vector3(1317, 360.75f, Player.transform.position.z), 5);
            // シーン遷移
            await Waiter.Second(0.7f);
            LoadSceneHelper.FadeLoadSceneWithLoading("AsamiSpaceShip").Forget();
        }


    }
}
