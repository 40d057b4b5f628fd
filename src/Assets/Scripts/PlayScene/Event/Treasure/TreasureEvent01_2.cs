/*
 * Runs a beach treasure event once the player has slept enough times. It opens a Khaenri gallery
 * line, sets the treasure-map memory flag and shows a bottle. It then twice plays a DOTween
 * sequence that drives the ground path and BGM volume, followed by a scroll, fade and title cut.
 * The field _sequence holds the running sequence so noq and nos can kill it from outside Play. The
 * gallery path only toggles interaction and raycasts.
 */
using Obmelia;
using Cysharp.Threading.Tasks;
using GPM.Scroll3D.Scroll;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dordezo;
using DG.Tweening;
using PathCreation;
using GPM.Perspective.View.Category;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// イベント
    /// :宝物を見つける:
    /// カハエラ:ビーチ - 宝物と危ない綺羅
    /// </summary>
    public class TreasureEvent01_2 : MonoBehaviourEventBase, ISleepStart, IAutoStartEvent
    {
        // ☆インスペクター

        [SerializeField]
        public GameObject _eventBeach;

        [Space]

        [SerializeField]
        public GameObject[] _timelyRefreshes;

        // ☆

        // イベントシーケンス
        public Sequence _sequence;
        /// <summary>
        /// Local position the balloon base is snapped to in each pass; DOLocalMove with duration 0
        /// moves it at once.
        /// </summary>
        public readonly Vector3 UpPosition = new Vector3(0, 0, -500);
        // カハエラのスポットに気球を移動させる座標
        public readonly Vector3 CharacterSpotPosition = new Vector3(1340, 3060, 0);

        // ----------------------------

        public override bool CanSet
        {
            get
            {
                // Requires at least four sleeps: a count of 3 returns false before the scroll
                // check runs.
                if (Env.Save.General._sleepCount < 4) //寝た回数
                    return false;

                if (Obmelia.Scroll.GetCurrentScrollId() != Obmelia.Env.Category.CategoryID.Beach)
                    return false;

                if (Vertex.SceneManager.IsPlayScene == true)
                    return true;

                // The same 30-second wait as the kitchen event, skipped entirely in the play
                // scene.
                if (Time.time - Env.Time.Maybe().TimeFixedDuration < 30)
                    return false;

                return true;
            }
        }


        // 初期化
        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            _eventBeach.SetActive(false);
        }

        // 開始（有効化）
        public override bool Activate()
        {
            if (!base.Activate())
                return false;
            Env.Game.Initialize();

            return true;
        }

        // 終了（無効化）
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
            if (isGallery == true)
                await PlayAtGallery();
            else
                await PlayAtGame();
        }

        async UniTask PlayAtGallery()
        {
            await UniTask.Yield();
            UICategoryTask temp = Vertex.View.Category.UICategoryRoot.Instance._taskPlaceRank.gameObject.GetComponent<UICategoryTask>();
            // While the task panel is already non-interactive the gallery replay returns without
            // doing anything.
            if (temp.IsInteractive == false)
            {
                return;
            }
            temp.SetInteractive(false);
            Vertex.CategoryController.CurrentCategoryScroll.SetPlayerInteractive(false);
            await ScreenRaycast.Set(false);
            await ScreenRaycast.Set(true);
            Vertex.CategoryController.CurrentCategoryScroll.SetPlayerInteractive(true);
            temp.SetInteractive(true);
        }
        async UniTask PlayAtGame()
        {
            //専用処理
            Env.Game.Event.AddEvent(this);

            // 画面レイキャスト
            await ScreenRaycast.Set(false);

            // プレイヤー操作不能
            await Env.Game.PlayerInput.Override(PlayerInputOverrideID.NotInteractive);

            await CharacterSortCommands.RemoveSitAtTable(Vertex.Characters.CharacterIDFromCharacterID(CharacterID.Khaenri));

            // 台詞・カハエラ
            if (!Env.Checker.IsGravureThinkingPoint)
                await Env.Game.GalleryController.OpenSaveGallery2(EventID, CharacterID.Khaenri, Env.Character.SpotID.Stand_Normal_01_Left);
            else
            {
                // The gravure thinking point chooses the MS_Khaenri variant in a dress spot; nou
                // repeats the same branch.
                await Env.Game.GalleryController.OpenSaveGallery2(EventID, CharacterID.MS_Khaenri, Env.Character.SpotID.Wear_Dress_Fullbody_01_Left);
            }


            // The map flag is saved before the bottle appears, so it stays set even if a later
            // step fails.
            Env.Save.ControllMemory.SetControllMemoryData(DataControllMemory.DataControllMemoryID.IsOpenTresureMap, true);
            // 瓶表示
            _eventBeach.SetActive(true);


            // スペシャルを除くタイムリーCGをランダムで4枚置き換え
            await Env.Game.ScrollRefreshController.Set(_timelyRefreshes);


            // 印を付けるCGの距離
            List<float> points = new List<float>()
            {
                0 ,      // 岩（オリーブが現れるカット）
				2500 ,   // イベント瓶
				5600 ,   // ビーチの川
				12800 ,  // 白砂ビーチ
				17400 ,  // 白砂ビーチ
				20800 ,  // 浮き橋
				22650 ,  // 神殿跡
				24250 ,  // 崖
				28100 ,  // 壁・大聖堂へ
				31350 ,

            };




            await UniTask.Yield();

            // Runs twice, with i = 1 and i = 2, so SlideAutoTimeScale receives points[1] = 2500
            // and then points[2] = 5600; each pass rebuilds and replays the whole sequence.
            for (int i = 1; i < 3; i++)
            {

                // nor builds a fresh sequence on each pass; SetLink ties it to this GameObject so
                // it is killed with it, and the field lets noq and nos kill it early.
                _sequence = nor().SetLink(gameObject);
                // Its OnComplete already marks the event complete, hides the bottle and disables
                // scroll interaction, so from the second pass on the bottle stays hidden.
                await _sequence.ToUniTask();

                // 全範囲スクロール範囲
                await Env.Game.Scroll.SetAll();

                // The black layer covers the slide and title; it is released after the vanish call
                // below, and again after the loop.
                await Env.Game.LayerCore.Set(Env.LayerCore.LayerCoreID.InterestBlack);

                await Env.Game.Balloon.SetActive(false);





                await UniTask.Yield();

                Vector3 point = new Vector3(0, 0, 31350);
                await Env.Game.Scroll.SlideAutoTimeScale(points[i], point);

                await Env.Game.Bgm.Stop();

                // 気球非表示
                await Env.Game.Balloon.SetActive(false);


                await Env.Game.MessageWindow.EventTitleDisplay(EventID, true);



                await ToikosCore.TotalController.Fade.GearManager.CallVanish(true);
                await Env.Game.LayerCore.Release();
                await UniTask.Delay(TimeSpan.FromMilliseconds(500));


                // 座標調整
                await Env.Character.MoveAt(CharacterID.Khaenri, CharacterSpotPosition);

                // 気球位置調整
                await Env.Game.Balloon.BalloonBase.transform.DOLocalMove(UpPosition, 0);


                await Env.Game.Fade.FadeOut.PlayAsync();

                await UniTask.Delay(2000, cancellationToken: this.GetCancellationTokenOnDestroy());

                await Env.Game.MessageWindow.SetActive(false);


                await Env.Game.Balloon.SetActive(true);


                await Env.Game.MessageWindow.EventTitleDisplay(EventID, false);

                await Env.Game.Fade.FadeIn.PlayAsync();
                await Env.Game.Fade.FadeOut.PlayAsync();

                await UniTask.Delay(TimeSpan.FromSeconds(1.5f));

                await Env.Game.Text.ExplanationText.Text.PanelDisable();


                await Env.Game.Scroll.SetBack();
                await Env.Game.Fade.FadeIn.PlayAsync();

                // モノローグ
                if (!Env.Checker.IsGravureThinkingPoint)
                    await Env.Game.GalleryController.OpenSaveGallery2(EventID, CharacterID.Khaenri, Env.Character.SpotID.Stand_Normal_01_Left, _isOpenOnly: true);
                else
                    await Env.Game.GalleryController.OpenSaveGallery2(EventID, CharacterID.MS_Khaenri, Env.Character.SpotID.Think);


            }
            // プレイヤー操作可能
            await Env.Game.PlayerInput.Closed(PlayerInputOverrideID.NotInteractive);
            // Scroll interaction is turned back on here because each sequence completion set it to
            // false.
            await Env.Game.LayerCore.Release();
            await Env.Game.Scroll.SetInteractive(true);

            // GallerySave
            Env.Save.GallerySave.SetGalleryFlag(EventID, GalleryType.Event);
            // The BGM gallery flag uses the ID the BGM player holds at this point, after nor chose
            // between BGM_Hano_A_28 and BGM_Hano_27.
            Env.Save.GallerySave.SetGalleryFlag(Env.Game.BgmPlayer._bgm._bgmID, GalleryType.Bgm);

            // クリアログ登録
            Env.Save.ClearLogSave.SetClearLogFlag(EventID);


            Env.Save.EventSave.CompleteTreasureEvent(EventID);
            await ScreenRaycast.Set(true);
        }
        public async UniTask nop()
        {
            await Env.Game.Bgm.Stop();
        }
        /// <summary>
        /// Synchronous teardown: it kills and clears the field sequence, hides the bottle and
        /// resets scroll refresh. The calls that Play awaits are only started here, so noq returns
        /// before they complete.
        /// </summary>
        public void noq()
        {
            Vertex.CategoryController.CurrentCategoryScroll.SetPlayerInteractive(true);
            _eventBeach.SetActive(false);
            if (_sequence != null)
            {
                _sequence.Kill();
                _sequence = null;
            }
            Env.Game.BgmPlayer.Stop(true, 0);
            ScreenRaycast.Set(true);
            Env.Game.MessageWindow.SetActive(false);
            Env.Game.Balloon.SetActive(true);
            Env.Game.ScrollRefreshController.Reset();
            Env.Game.PlayerInput.Closed(PlayerInputOverrideID.NotInteractive);
        }
        public DG.Tweening.Sequence nor()
        {
            // This local shadows the field, so the OnComplete callback below kills this very
            // sequence; PlayAtGame stores the returned value into the field.
            Sequence _sequence = DOTween.Sequence();

            // Timeline in seconds: BGM starts at 2.5; volume 0→1 over 2.5–3.5; path 0→2000 over
            // 0–0.75 (inserted), then held; path 2000→17000 over 3.5–4.5; volume 0→0.8 over
            // 4.5–7.5; path to 18000 over 7.5–10.5; volume 0→0.8 over 10.5–13.5; path to 19500
            // over 13.5–14.5; then a 0.5 pause, 15 seconds in all.
            _sequence.Append(DOVirtual.DelayedCall(2.5f, () =>
            {
                Env.BgmParam.BgmID _bgmID;

                if (Env.Checker.IsHoneyView)
                {
                    _bgmID = Env.BgmParam.BgmID.BGM_Hano_A_28;
                }
                else
                {
                    _bgmID = Env.BgmParam.BgmID.BGM_Hano_27;
                }
                Env.Game.Bgm.Play(_bgmID, true);
            }).SetUpdate(true));
            // SetUpdate(true) makes each tween run on unscaled time, so a timeScale of 0 does not
            // stop the sequence.
            _sequence.Append(DOVirtual.Float(0, 1, 1f, _ =>
            {
                Env.Game.BgmPlayer.Volume = _;
            }).SetEase(Ease.Linear).SetUpdate(true));
            // Insert at 0 runs alongside the delayed call rather than after it; OnStart disables
            // all characters on the ground path before it moves.
            _sequence.Insert(0, DOVirtual.Float(0, 2000, 0.75f, (value) =>
            {
                Vertex.View.Perspective.GroundScrollQueue.Instance.PathMove.SetDistanceTravelled(value);
            }).SetEase(Ease.Linear).SetUpdate(true).OnStart(() =>
            {
                Vertex.View.Perspective.GroundScrollQueue.Instance.DisableAllCharacter();
            }));
            _sequence.Append(DOVirtual.Float(2000, 17000, 1f, (value) =>
            {
                Vertex.View.Perspective.GroundScrollQueue.Instance.PathMove.SetDistanceTravelled(value);
            }).SetEase(Ease.Linear).SetUpdate(true));
            // Each volume tween starts from 0, so the volume drops to 0 at 4.5 and again at 10.5
            // before rising to 0.8.
            _sequence.Append(DOVirtual.Float(0, 0.8f, 3f, _ =>
            {
                Env.Game.BgmPlayer.Volume = _;
            }).SetEase(Ease.Linear).SetUpdate(true));
            _sequence.Append(DOVirtual.Float(17000, 18000, 3f, (value) =>
            {
                Vertex.View.Perspective.GroundScrollQueue.Instance.PathMove.SetDistanceTravelled(value);
            }).SetEase(Ease.Linear).SetUpdate(true));
            _sequence.Append(DOVirtual.Float(0, 0.8f, 3f, _ =>
            {
                Env.Game.BgmPlayer.Volume = _;
            }).SetEase(Ease.Linear).SetUpdate(true));
            _sequence.Append(DOVirtual.Float(18000, 19500, 1f, (value) =>
            {
                Vertex.View.Perspective.GroundScrollQueue.Instance.PathMove.SetDistanceTravelled(value);
            }).SetEase(Ease.InQuad).SetUpdate(true));

            _sequence.AppendInterval(0.5f).SetUpdate(true);

            _sequence.OnComplete(() =>
            {
                // Completion is saved here on every pass and once more after the loop in
                // PlayAtGame.
                Env.Save.EventSave.CompleteTreasureEvent(EventID);
                Vertex.View.Perspective.GroundScrollQueue.Instance.ResetCharacter();
                Env.Game.Scroll.SetInteractive(false);
                _eventBeach.SetActive(false);
                if (_sequence != null)
                {
                    _sequence.Kill();
                    _sequence = null;
                }
            });

            return _sequence;
        }
        /// <summary>
        /// nos kills whatever sequence the field holds, if any, hides the bottle and clears the
        /// field.
        /// </summary>
        public void nos()
        {
            _sequence?.Kill();
            _eventBeach.SetActive(false);
            _sequence = null;


        }
        /// <summary>
        /// nou records completion and the clear log, then reopens the gallery with the same
        /// character branch as PlayAtGame.
        /// </summary>
        public async UniTask nou()
        {
            Env.Save.EventSave.CompleteTreasureEvent(EventID);
            Env.Save.ClearLogSave.SetClearLogFlag(EventID);

            if (!Env.Checker.IsGravureThinkingPoint)
                await Env.Game.GalleryController.ReopenSaveGallery(EventID, CharacterID.Khaenri, Env.Character.SpotID.Stand_Normal_01_Left);
            else
            {
                await Env.Game.GalleryController.ReopenSaveGallery(EventID, CharacterID.MS_Khaenri, Env.Character.SpotID.Wear_Dress_Fullbody_01_Left);
            }
        }
        /// <summary>
        /// Static reset: closes the sort window and hides the loupe, notifications and sort group.
        /// It stops BGM, resets gallery kitchen audio and sets the cut state to Default then Cut.
        /// It then moves the playground to Vertex.Scroll.SetUp, first by an awaited fade move and
        /// then directly.
        /// </summary>
        public static async UniTask nov()
        {
            Env.Game.View.Sort.SortWindow.Instance.Close();
            Env.Game.View.PlayScene.LoupeImage.Instance.Hide();
            Env.Game.View.PlayScene.NotifyGroup.Instance.SetActiveMessage(false);
            Env.Game.View.PlayScene.Sort.SortGroup.Instance.Hide();
            Env.Game.View.PlayScene.NotifyGroup.Instance.SetActiveTouchNotify(false);
            Env.Game.BgmPlayer.InstantStop();
            List<OneShotSoundID> ids = new List<OneShotSoundID>();
            ids = Env.Game.OneShot._clips.Keys.ToList();

            Env.Game.BgmPlayer.InstantStop();
            Env.Game.ResetGalleryKitchenAudioState();

            Env.Game.Cut.SetCutState(CutState.Default);
            Env.Game.Cut.SetCutState(CutState.Cut);

            await Env.Game.View.Playground.PlaygroundContainer.Instance.FadeMove(Vertex.Scroll.SetUp);
            Env.Game.View.Playground.PlaygroundContainer.Instance.Move(Vertex.Scroll.SetUp);
        }
    }
}
