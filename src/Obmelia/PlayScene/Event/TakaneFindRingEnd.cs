/*
 * Runs the ending scene of the ring search inside a room object that Init hides, Activate shows
 * and Deactivate hides again. Play clears the filter canvas and header image, then starts
 * PlayThanksTalk, CompleteUnlessGallery and WalkPlayerLeft without awaiting them. While those run,
 * Play awaits a guide explanation and three guide lines, logs the lines, and fires the end,
 * character-unlock and map-unlock outputs. It then swaps three Takane pose objects over fixed
 * frame delays, closes the room and resets the UI. The unawaited tasks keep their own frame
 * timers, so their steps interleave with Play's by frame count rather than through awaits.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GameSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event
{
    public partial class TakaneFindRingEnd : MonoBehaviourEventBase
    {
        /// <summary>
        /// Room root for this scene. Init, Activate and Deactivate toggle it, and at the end of
        /// Play it is closed through the game event canvas. When it is null at that point, the
        /// Takane instance is destroyed instead.
        /// </summary>
        [SerializeField] public GameObject _eventTakaneRoom;

        /// <summary>
        /// Shown one at a time in Play: standing first, then surprised, then thanks. Each swap
        /// activates the next pose and hides the previous one in the same frame.
        /// </summary>
        [SerializeField] public GameObject _standingTakane;
        [SerializeField] public GameObject _surprisedTakane;
        [SerializeField] public GameObject _thanksTakane;

        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;
        
        
        public override bool CanSet => true;
        
        
        /// <summary>
        /// ロード時の定義ファイルの参照子.<br/>
        /// ※１つの"Event_1.json"を装飾する場合に"EventGeneratorOperator.SetEvent(SetID.そのID)" に対応する.
        /// </summary>
        public override void Init(EventID eventID)
        {
            // Stores the ID in the inherited field. The room starts hidden and appears only when
            // Activate runs.
            this.eventID = eventID;

            //使用前に非表示にしておく
            _eventTakaneRoom.SetActive(false);
        }

        /// <summary>
        /// 有効化する.
        /// </summary>
        public override bool Activate()
        {
            // Activate and Deactivate do nothing except toggle the room, and both report true.
            _eventTakaneRoom.SetActive(true);
            
            return true;
        }
        
        /// <summary>
        /// 無効化する.
        /// </summary>
        public override bool Deactivate()
        {
            _eventTakaneRoom.SetActive(false);
            
            return true;
        }
        

        /// <summary>
        /// メインのイベント再生処理.
        /// </summary>
        /// <returns></returns>
        public override async UniTask Play(bool isGallery)
        {
            //---- 　イベントのイントロ ---

            // 存在しない場合はTakaneで定義する.
            if (_standingTakane == null)
            {
                // When no standing pose is assigned, the standing object of a newly created Takane
                // is used, because Play later calls SetActive on this field.
                _standingTakane = Takane.Create()._standingTakane;
            }
            
            //Playerの動作を止める
            TimeTicker.SetTime(-2.0f);

            //FilterCanvasのやりとり --
            AppManager.Instance._rootUI._filterCanvas.Inactivate();

            // Any tween still running on the header image is killed before its alpha is zeroed, so
            // it cannot animate the alpha back after the reset. The same pair runs again at the
            // end of Play.
            AppManager.Instance._rootUI._headerImage.DOKill();
            AppManager.Instance._rootUI._headerImage.Alpha = 0.0f;

            await FunctionUtility.DelayFrame();

            //---- 　イベントのメイン ---

            using (var cts = new CancellationTokenSource())
            {
                //近づいてcalm説明画像を出す
                PlayThanksTalk().Forget();

                // PlayThanksTalk shows its own explanation once its voice wait ends, so the two
                // explanations may overlap. Play moves on only when this one completes.
                await GuideUI.ShowExplanation(null); //calm説明

                // Started unawaited together with the walk, so neither one delays the guide lines
                // below.
                CompleteUnlessGallery().Forget();

                //前進する
                WalkPlayerLeft().Forget();

                //Playerの動作を止める
                TimeTicker.SetTime(-2.0f);

                //引き渡し分岐のノベル再生 --
                await FunctionUtility.DelayFrame();
                // Each line is awaited before the next is shown. The same three text IDs (6, 7, 8)
                // are written to the log afterwards, each with its own prefix string.
                await GuideUI.ShowLine(AppManager.Instance.GetTextID(100, 5200, 6), false, true);
                await GuideUI.ShowLine(AppManager.Instance.GetTextID(100, 5200, 7), false, true);
                await GuideUI.ShowLine(AppManager.Instance.GetTextID(100, 5200, 8), false, true);

                // ログ
                LogUiManager.Instance.Add("#r7" + AppManager.Instance.GetTextID(100, 5200, 6)); //"タカネ“ありがとっ”と御主人様の両手を掴む"
                LogUiManager.Instance.Add("#r8" + AppManager.Instance.GetTextID(100, 5200, 7)); //"抱きしめたくなってしまう"
                LogUiManager.Instance.Add("#r10" + AppManager.Instance.GetTextID(100, 5200, 8)); //"タカネの好きです。"

                //Playerの動作を止める
                TimeTicker.SetTime(-2.0f);

                // 「おわり」出力
                EventFunc.ShowEnd(cts.Token).Forget();

                // 「登場キャラ解放」出力
                EventFunc.UnlockCharacters(AppManager.Instance.GetCharacterIdList(20, 4111, 0, 0, 20104111, 0)).Forget();

                // 「マップ情報解放」出力
                EventFunc.UnlockMaps(AppManager.Instance.GetMapIdList(20, 20000, 0, 20020000, 6)).Forget();

                // The end and unlock outputs are not awaited. Play waits a fixed 90 frames
                // instead. The token given to ShowEnd belongs to cts, which is disposed when the
                // using block exits.
                await UniTask.DelayFrame(90);

                //FilterCanvasのやりとり --
                AppManager.Instance._rootUI._filterCanvas.Activate();

                //_standingTakane
                _standingTakane.SetActive(true);

                //Playerの動作を止める
                TimeTicker.SetTime(-2.0f);

                // Frame waits in this block add up to 300: 90 before the standing pose appears, 60
                // before the thumbnail and surprised pose, 90 before the thumbnail closes and the
                // thanks pose appears, and 60 more.
                await UniTask.DelayFrame(60);

                //calm説明サムネだす
                AppManager.Instance._tipsCanvas.OpenFastView(GalleryId.AvgCharacter_20104111_1);

                // _surprisedTakane
                _surprisedTakane.SetActive(true);
                // Surprised replaces standing in the same frame that the gallery thumbnail opens.
                _standingTakane.SetActive(false);

                //Playerの動作を止める
                TimeTicker.SetTime(-2.0f);

                await UniTask.DelayFrame(90);

                //calm説明サムネ非表示
                AppManager.Instance._tipsCanvas.Inactivate();

                // _thanksTakane
                _thanksTakane.SetActive(true);
                // Thanks replaces surprised right after the thumbnail canvas is deactivated.
                _surprisedTakane.SetActive(false);

                //Playerの動作を止める
                TimeTicker.SetTime(-2.0f);

                //Playerの動作を止める
                TimeTicker.SetTime(-2.0f);

                await UniTask.DelayFrame(60);

                //FilterCanvasのやりとり --
                AppManager.Instance._rootUI._filterCanvas.Activate();
            }

            //---- 　イベントのエンド ---

            //存在しない場合はTakaneで定義する.
            if (_eventTakaneRoom == null)
            {
                // With no room object, the Takane instance from Takane.Get is destroyed. If Get
                // returns null, the ?. and ?? operators fall back to a completed task instead of
                // dereferencing null.
                await (Takane.Get()?.DestroyAsync() ?? UniTask.CompletedTask);
            }
            else
            {
                // Otherwise the room is closed through the game event canvas, which the fallback
                // branch does not touch.
                AppManager.Instance._gameEventCanvas.CloseRoom(_eventTakaneRoom);
            }

            //Playerの動作を止める
            TimeTicker.SetTime(-2.0f);

            // One frame passes between closing the room and resetting the filter canvas.
            await FunctionUtility.DelayFrame();

            //FilterCanvasのやりとり --
            AppManager.Instance._rootUI._filterCanvas.ActivateAsync().Forget();
            // ActivateAsync and DestroyAsync are both started without awaiting, in that order, on
            // the same canvas.
            AppManager.Instance._rootUI._filterCanvas.DestroyAsync().Forget();

            AppManager.Instance._rootUI._headerImage.DOKill();
            AppManager.Instance._rootUI._headerImage.Alpha = 0.0f;

            //Playerの動作を止める
            TimeTicker.SetTime(-2.0f);
        }

        #region Extension

        /// <summary>
        /// メインのイベント再生処理２("音声番号", "ファイル名").
        /// </summary>
        public async UniTask PlayThanksTalk()
        {
            // Waits for Voice8 through the inherited helper before the guide opens. Until then,
            // the talk cells and sound stops below stay idle.
            await WaitForEventObjectPlaying(AppAudioSource.Enums.VoiceNumber.Voice8);

            GuideUI.Open().Forget();

            await GuideUI.ShowExplanation(null); //calm説明

            // If the cell lookup returns null, that cell is skipped, but the 150-frame delay and
            // the sound stop still run.
            GameObject gameObject = AppManager.Instance._rootUI.GetTalkObject(TalkUICellId.NfB);
            if (gameObject != null)
            {
                TalkUICell talkUICell = gameObject.GetComponent<TalkUICell>();

                talkUICell.SetCharacterImage(AppManager.Instance._rootUI._scenarioAssetCaches.SprCharacterImageSDictionary["Sp_Active/BodyNormalD_1"]);

                // The name is the character name for 20 followed by text (1, 12, 161). The same
                // name and text strings go to the cell and to the log.
                ScenarioData scenarioData = new ScenarioData
                {
                    Name = $"{AppManager.Instance.CharName(20)}" + AppManager.Instance.GetTextID(1, 12, 161),

                    //（嬉しくて胸いっぱいだよ……）
                    Text = AppManager.Instance.GetTextID(1, 12, 160)
                };

                talkUICell.SetData(scenarioData.Name, scenarioData.Text, TalkUICellId.NfB, 0.6f);
                talkUICell.Show();

                LogUiManager.Instance.Add(scenarioData.Text, scenarioData.Name);
            }

            // The first cell stays up 150 frames before the loop sound is stopped with 0.9f. The
            // second cell follows, another 150 frames pass, and the sound is stopped again with
            // 1.0f.
            await UniTask.DelayFrame(150);

            AppManager.Instance.SoundManager.StopSystemSe(AppAudioSource.Enums.SystemSeType.Demo_event_001_Loop, 0.9f);

            GameObject gameObject2 = AppManager.Instance._rootUI.GetTalkObject(TalkUICellId.NgB);
            if (gameObject2 != null)
            {
                TalkUICell talkUICell = gameObject2.GetComponent<TalkUICell>();

                // Only Text is set here, so SetData and the log receive Name at its ScenarioData
                // default.
                ScenarioData scenarioData = new ScenarioData
                {
                    //"…………"
                    Text = AppManager.Instance.GetTextID(100, 4110, 22)
                };

                talkUICell.SetData(scenarioData.Name, scenarioData.Text, TalkUICellId.NgB, 0.6f);
                talkUICell.Show();

                LogUiManager.Instance.Add(scenarioData.Text, scenarioData.Name);
            }

            await UniTask.DelayFrame(150);

            AppManager.Instance.SoundManager.StopSystemSe(AppAudioSource.Enums.SystemSeType.Demo_event_001_Loop, 1.0f);

            // The guide fade is started without awaiting, so PlayThanksTalk completes as soon as
            // the fade begins.
            GuideUI.FadeOut(1.2f).Forget();
        }

        /// <summary>
        /// メインのイベント再生処理３.
        /// </summary>
        public async UniTask WalkPlayerLeft()
        {
            // Timeline from when Play starts the walk: after 160 frames the walk loop sound
            // starts, the player dashes left and StopLoop is called. After 220 more frames, 380 in
            // total, the player returns to RunIdle.
            await UniTask.DelayFrame(160);

            SoundUtility.PlayLoop(AppAudioSource.Enums.SystemSeType.Event_Walk_000, AppAudioSource.Enums.SystemSeType.None, 0.6f);
            AppManager.Instance._rootUI.GetPlayerCharacter.DashMove(DirectionType.Left, 0.5f, true);
            SoundUtility.StopLoop().Forget();
            
            await UniTask.DelayFrame(220);
            
            AppManager.Instance._rootUI.GetPlayerCharacter.RunIdle();
        }

        #endregion
        
        /// <summary>
        /// 処理を待機するまで待つ.
        /// </summary>
        public static async UniTask WaitUntilTickerStopped()
        {
            //念のため下に処理を移す
            await UniTask.DelayFrame(10);
            // Polls once per frame after an initial 10-frame wait. If TimeTicker.isNotZero never
            // turns false, the task never completes.
            while (TimeTicker.isNotZero)
            {
                await UniTask.DelayFrame(1);
            }
        }
    }
}
