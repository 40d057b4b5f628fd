/*
 * Runs a kitchen treasure event while the player is on the kitchen scroll. It locks raycasts and
 * input, clears resident messages, shows the kitchen object, sets tableware to 0, hides the
 * balloon and plays an optional BGM. It then runs the difficulty talk for this event. Afterwards
 * it restores the scroll range, the water angel scroll, the balloon, the kitchen visibility and
 * tableware for the current history point. Finally it unlocks input and saves the treasure event
 * as complete.
 */
using Obmelia;
using Cysharp.Threading.Tasks;
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// イベント
    /// 宝物 キッチン周り
    /// </summary>
    public class TreasureEvent01_1 : MonoBehaviourEventBase, ISleepStart, IAutoStartEvent
    {
        // ☆インスペクター

        [SerializeField]
        public GameObject _eventKitchen;

        [Space]

        [SerializeField]
        public AudioClip _bgm;

        // ----------------------------

        public override bool CanSet
        {
            get
            {

                if (Obmelia.Scroll.GetCurrentScrollId() != Obmelia.Env.Category.CategoryID.Kitchen)
                    return false;

                if (Vertex.SceneManager.IsPlayScene == true)
                    return true;

                // Outside the play scene the event waits 30 seconds past TimeFixedDuration: with
                // Time.time at 100 and a duration of 80 the gap is 20, so CanSet is false; at 110
                // the gap is 30 and the check passes.
                if (Time.time - Env.Time.Maybe().TimeFixedDuration < 30)
                    return false;

                return true;
            }
        }

        // 初期化
        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            // Kept hidden from initialization so the kitchen object is visible only during Play.
            _eventKitchen.SetActive(false);

        }

        public override bool Activate()
        {
            if (!base.Activate())
                return false;
            // Game setup runs only when the base activation succeeded; a false from the base
            // returns before it.
            Env.Game.Initialize();

            return true;
        }

        public override bool Deactivate()
        {
            if (!base.Deactivate())
                return false;
            Env.Game.Terminate();
            return true;
        }

        // 再生
        public override async UniTask Play(bool isGallery)
        {

            // 画面レイキャスト
            await ScreenRaycast.Set(false);


            // プレイヤー操作不能
            await Env.Game.PlayerInput.Override(PlayerInputOverrideID.NotInteractive);


            // 常駐会話削除
            await Vertex.CharacterService.Current.RemoveAllLikeabilityResidentMessage();


            // キッチン表示
            _eventKitchen.SetActive(true);


            // 食器類
            await Env.Category.ChangeTableware(0);


            // 気球非表示
            await Env.Game.Balloon.SetActive(false);

            // ------
            // BGMを再生
            if (_bgm != null)
            {
                Env.Game.Bgm.Play(_bgm);

            }




            // Awaited, so every restore step below runs only once the talk has finished.
            await Env.Game.Event.Talk.Difficulty(EventID);


            // ------

            // 全範囲スクロール範囲
            await Env.Game.Scroll.SetAll();

            // 川下の水天使を飛ばす変更を元に戻す
            await Env.Game.WaterAngelScroll.ReturnStartAndAddList();

            // 気球表示
            await Env.Game.Balloon.SetActive(true);


            // キッチン非表示
            _eventKitchen.SetActive(false);


            // 食器類
            await Env.Category.ChangeTableware(Env.Game.Score.HistoryPoint);



            await Env.Game.MessageWindow.SetActive(false);

            // プレイヤー操作可能
            await Env.Game.PlayerInput.Closed(PlayerInputOverrideID.NotInteractive);


            // 画面レイキャスト
            await ScreenRaycast.Set(true);

            // Completion is saved last; if any awaited step above throws, it is never recorded.
            Env.Save.EventSave.CompleteTreasureEvent(EventID);
        }

    }
}
