/*
 * Plays the ending of the galaxy-star room event. Activation shows the event room and attaches a
 * TimelyRefreshAsamiEventGimmick to each listed object. Playing moves the standing Asami, records
 * IsGalaxyStarEndEvent in save data, pans the camera upward in two steps and then loads the
 * AsamiSpaceShip scene. Play awaits this whole chain, camera moves included, and returns once the
 * load has been started.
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
    public class AsamiGalaxyStarEnd : AsamiRoomEventBase
    {
        [SerializeField] public GameObject _eventAsamiRoom;
        [SerializeField] public GameObject _standAsami;
        [SerializeField] public GameObject _shiningAsami;
        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;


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

            // This check runs only after base.Activate has succeeded, so returning false here
            // leaves whatever the base already did in place.
            if (Player == null) return false;

            _eventAsamiRoom.SetActive(true);

            // 一定時間おきに更新されるやつら
            _timelyRefreshes.ForEach(elem => {
                // Null or destroyed entries are skipped. Each remaining object gets another
                // TimelyRefreshAsamiEventGimmick every time Activate succeeds.
                if (!elem.IsUnityNull()) elem.AddComponent<TimelyRefreshAsamiEventGimmick>();
            });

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
            await PlayMain();
        }

        // メイン
        public async UniTask PlayMain()
        {
            // Only the x of the target changes, to 1381. The move is awaited, so the save flag is
            // written after it finishes.
            await _standAsami.transform.To(_standAsami.transform.position.SetX(1381f), 0.5f);

            Option.SaveData.SaveAsamiEvent.IsGalaxyStarEndEvent = true;

            // シーン遷移演出
            await ChangeSceneAsamiSpaceShip();
        }

        // シーン遷移演出
        public async UniTask ChangeSceneAsamiSpaceShip()
        {
            // Both follow modes are cancelled before the camera is moved, and nothing in this
            // class turns them back on.
            Camera.CancelFollowHorizontal();
            Camera.CancelFollowVertical();

            // The two moves are awaited in turn: first to (1347, 330.75) at z -10 with duration
            // argument 4, then up to y 362 with 1.4.
            await Camera.transform.To(new Vector3(1347, 330.75f, -10), 4);
            await Camera.transform.To(new Vector3(1347, 362, -10), 1.4f);

            // シーン遷移
            await Waiter.Second(0.4f);
            // Forget starts the fade and load without awaiting them, so the method returns as soon
            // as the load is requested.
            LoadSceneHelper.FadeLoadSceneWithLoading("AsamiSpaceShip").Forget();
        }


    }
}
