/*
 * Plays the end of the spaceship room event and leads into the rabbit stair sequence. PlayMain
 * puts the player into the Meta transition, writes four save flags and awaits ChangeScene.
 * ChangeScene detaches the camera, starts shakes and a vibration, clears two flags again and fades
 * the map out. It then plays effects held by DewScene2AsamiRabbitStairGimmick.LastInstance, moves
 * the player 300 units right and finally restores camera following.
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
    public class AsamiSpaceShipEnd : AsamiRoomEventBase
    {
        [SerializeField] public GameObject _eventAsamiRoom;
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

            if (Player == null) return false;

            _eventAsamiRoom.SetActive(true);

            // 一定時間おきに更新されるやつら
            _timelyRefreshes.ForEach(elem => {
                // Null or destroyed entries are skipped. Each remaining object gets another
                // TimelyRefreshAsamiEventGimmick whenever Activate succeeds.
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
            // The Meta transition is not awaited; only the 0.5 wait separates it from the save
            // writes.
            Player.StateMachine.Handle(PlayerTransition.Meta);
            await Waiter.Second(0.5f);

            Option.SaveData.SaveAsamiEvent.IsSapceShipEndEvent = true;
            // ChangeScene sets IsOpenAsamiMemory01 back to false after its shakes, so this true
            // value holds only until then.
            Option.SaveData.SaveMemoryStatus.IsOpenAsamiMemory01 = true;
            Option.SaveData.SaveMemoryStatus.IsOpenBackYardMemory1 = true;
            Option.SaveData.SaveAsamiEvent.IsInfinityRyuTouSasSway = false;

            // シーン遷移演出
            await ChangeScene();
        }

        // シーン遷移演出
        public async UniTask ChangeScene()
        {
            Camera.CancelFollowHorizontal();
            Camera.CancelFollowVertical();

            // Following is cancelled before the camera is pushed to x 100000. It stays off until
            // SetFollowHorizontal and SetFollowVertical run at the end.
            Camera.transform.position = Camera.transform.position.SetX(100000);

            // This transition is awaited, unlike the Meta transitions before and after it.
            await Player.StateMachine.Handle(PlayerTransition.ToMoveObject);

            Shaker.SetForceBaseParameter(0, 4, 5);
            // The three shakes and the five-run vibration are started without being awaited, so
            // they play during the waits that follow.
            _ = Shaker.ShakeVerticalFree(2, SkillDirection.Up, 0);
            _ = Shaker.ShakeMedium(2, SkillDirection.Right, 0);
            _ = Shaker.ShakeMedium(2, SkillDirection.Left, 0);
            Vibration.Setup(new() { _period = 0.05f, _power = 0.002f, }).Run(5);

            await Waiter.Second(0.5f);

            Option.SaveData.SaveAsamiEvent.IsAsamiRabbitEvent1 = false;
            Option.SaveData.SaveMemoryStatus.IsOpenAsamiMemory01 = false;
            await Waiter.Second(1f);
            await MapHelper.Instance.FadeOut(0.5f);
            await Waiter.Second(0.8f);

            // DewScene2AsamiRabbitStairGimmick.LastInstance must refer to a live instance by here,
            // or these field accesses throw.
            EffectManager.I.PlayEffectSequence(DewScene2AsamiRabbitStairGimmick.LastInstance._efc1, 0, 0.1f, 2, 0, () => { });
            await Waiter.Second(0.2f);
            // The glow is switched on 0.7 after PlayEffectDelayed invokes its callback,
            // independent of the awaited waits that follow.
            EffectManager.I.PlayEffectDelayed(DewScene2AsamiRabbitStairGimmick.LastInstance._efc2, 0.1f, () => {
                Waiter.Second(0.7f).ContinueWith(() => {
                    DewScene2AsamiRabbitStairGimmick.LastInstance._glow.ActiveSelf();
                });
            });

            await Waiter.Second(0.5f);

            DewScene2AsamiRabbitStairGimmick.LastInstance._blk.SetActive(true);
            // _blk is activated and then moved to x 100000, the same x the camera was sent to.
            DewScene2AsamiRabbitStairGimmick.LastInstance._blk.transform.position = DewScene2AsamiRabbitStairGimmick.LastInstance._blk.transform.position.SetX(100000);

            Player.StateMachine.Handle(PlayerTransition.Meta);
            await Waiter.Second(2);
            // The player moves 300 along x from its current position over duration argument 1.5,
            // and only after that is camera following restored.
            await Player.transform.To(Player.transform.position.Add(x: 300), 1.5f);

            Camera.SetFollowHorizontal();
            Camera.SetFollowVertical();
        }
    }
}
