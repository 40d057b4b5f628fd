/*
 * Runs the opening scene of the ring search in a room object that Init hides, Activate shows and
 * Deactivate hides. Activate, and the end of Play, call RearrangeHierarchyToAppearBehind on the
 * map flower UI whenever a map UI exists. Play raises a game record, clears the filter canvas and
 * header, and starts ShowFindingTakane, ObtainImageLog and CompleteUnlessGallery without awaiting
 * them. It then awaits ShowLookUpTakane, which moves the camera pan and pose objects over fixed
 * delays. After that, Play returns the scene state to Main, closes the room, hides poses and
 * resets the UI.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GameSystem;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event
{
    public partial class TakaneFindRingStart : MonoBehaviourEventBase
    {
        /// <summary>
        /// Room root. If it is null when Play ends, the Takane instance is destroyed instead of the
        /// room being closed.
        /// </summary>
        [SerializeField] public GameObject _eventTakaneRoom;

        /// <summary>
        /// Three pose objects. ShowFindingTakane and ShowLookUpTakane both set which of them is
        /// active.
        /// </summary>
        [SerializeField] public GameObject _findingTakane;
        [SerializeField] public GameObject _turnHeadTakane;
        [SerializeField] public GameObject _thinkingTakane;
        
        public override bool CanSet => true;

        /// <summary>
        /// ロード時の定義ファイルの参照子.<br/>
        /// ※１つの"Event_1.json"を装飾する場合に"EventGeneratorOperator.SetEvent(SetID.そのID)" に対応する.
        /// </summary>
        public override void Init(EventID eventID)
        {
            this.eventID = eventID;
            
            _eventTakaneRoom.SetActive(false);
        }

        /// <summary>
        /// 有効化する.
        /// </summary>
        public override bool Activate()
        {
            // The room is shown before the map flower UI is rearranged. The rearrangement is
            // skipped when no map UI value exists.
            _eventTakaneRoom.SetActive(true);
            
            //MapUiに指定したい処理
            if (AppManager.Instance._rootUI._mapUi.Value != null)
            {
                /* -- 子オブジェクトのすべての画像を覗きに通す準備をする    --  */
                AppManager.Instance._rootUI._mapUi.Value._eventMapFlowerUi.RearrangeHierarchyToAppearBehind();
            }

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
            if (_findingTakane == null)
            {
                // When no finding pose is assigned, the one from a newly created Takane is used,
                // because ShowFindingTakane positions the camera on its transform.
                _findingTakane = Takane.Create()._findingTakane;
            }
            
            //ゲーム記録のMaxを更新する.
            GamerecordDetails gamerecordDetails = AppUser.Instance.GetGamerecordDetails(20007);
            // Mathf.Max keeps the record from going down. A stored 10005 stays 10005, and a stored
            // 9000 becomes 10003.
            gamerecordDetails.Value = Mathf.Max(gamerecordDetails.Value, 10003);
            
            //FilterCanvasのやりとり --
            AppManager.Instance._rootUI._filterCanvas.Inactivate();
            
            AppManager.Instance._rootUI._headerImage.DOKill();
            AppManager.Instance._rootUI._headerImage.Alpha = 0.0f;

            await FunctionUtility.DelayFrame();
            
            //---- 　イベントのメイン ---
            
            using (var cts = new CancellationTokenSource())
            {
                //タカネギャッ動作
                ShowFindingTakane().Forget();

                //画像ログの入手
                ObtainImageLog().Forget();
                
                //イベント発生.
                CompleteUnlessGallery().Forget();
                
                // ShowFindingTakane changes the same three poses, but only after its zoom
                // completes. Whichever of the two tasks sets them last during the first 120 frames
                // decides which pose is visible.
                await ShowLookUpTakane();

                //UIを戻す
                AppManager.Instance.SetPlaySceneState(PlaySceneState.Main).Forget();
            }

            //---- 　イベントのエンド ---

            //存在しない場合はTakaneで定義する.
            if (_eventTakaneRoom == null)
            {
                // A null from Takane.Get falls back to a completed task, so there is nothing to
                // destroy and nothing is dereferenced.
                await (Takane.Get()?.DestroyAsync() ?? UniTask.CompletedTask);
            }
            else
            {
                AppManager.Instance._gameEventCanvas.CloseRoom(_eventTakaneRoom);
            }
            
            // ShowLookUpTakane already deactivated all three poses. These two calls repeat that
            // for the turn and thinking poses after the room closes.
            _turnHeadTakane.SetActive(false);
            _thinkingTakane.SetActive(false);

            await FunctionUtility.DelayFrame();
            
            //FilterCanvasのやりとり --
            AppManager.Instance._rootUI._filterCanvas.ActivateAsync().Forget();
            // Both filter calls are started unawaited, in this order.
            AppManager.Instance._rootUI._filterCanvas.DestroyAsync().Forget();
            
            AppManager.Instance._rootUI._headerImage.DOKill();
            AppManager.Instance._rootUI._headerImage.Alpha = 0.0f;
            
            //MapUiに指定したい処理
            if (AppManager.Instance._rootUI._mapUi.Value != null)
            {
                /* -- 子オブジェクトのすべての画像を覗きに通す準備をする    --  */
                AppManager.Instance._rootUI._mapUi.Value._eventMapFlowerUi.RearrangeHierarchyToAppearBehind();
            }
        }
        
        #region Extension
        
        /// <summary>
        /// メインのイベント再生処理２.
        /// </summary>
        public async UniTask ShowFindingTakane()
        {
            // Gives a camera offset of Vector3.up * 1, which is (0, 1, 0) from the finding pose's
            // transform.
            const int wType = 1;
            
            // 初期化： カメラは画面左下、タカネは画面左上に配置
            EventCameraController.Instance.SetAtOffset(_findingTakane.transform, Vector3.up * wType);
            // The zoom is awaited, so the pose changes below happen only after it completes.
            await EventCameraController.Instance.DOZoom(0.8f);
            
            _findingTakane.SetActive(true);
            _turnHeadTakane.SetActive(false);
            _thinkingTakane.SetActive(false);
        }
        
        /// <summary>
        /// メインのイベント再生処理３.
        /// </summary>
        public async UniTask ShowLookUpTakane()
        {
            //turnTakane.
            _turnHeadTakane.SetActive(true);
            _findingTakane.SetActive(false);
            _thinkingTakane.SetActive(false);
            
            // The turn pose is held for 120 frames before the sound effect plays and all three
            // poses are hidden.
            await UniTask.DelayFrame(120);
            
            AppManager.Instance.SoundManager.PlaySe(AppAudioSource.Enums.SeType.Event_Top2_Up_A);
            
            // Used with TimeSpan.FromSeconds, so this 2.5-second hold is time-based, unlike the
            // frame-counted waits around it.
            const float waitSec = 2.5f;

            //タカネは囲い前で上を向く
            _findingTakane.SetActive(false);
            _turnHeadTakane.SetActive(false);
            _thinkingTakane.SetActive(false);
            // The pan range stays at -1.5 for the 2.5-second hold, then goes back to 0.
            EventCameraController.Instance.ProCamera2DPanning.SetPanRange(-1.5f);

            AppManager.Instance._rootUI.GetPlayerCharacter.EndMove(DirectionType.Left);
           
            //マグネットALL
            AppManager.Instance._rootUI._mapUi.Value._eventMapFlowerUi.PlayEffect(4);

            // 停止してゆっくり上を見ながら泣き出したタカネの長めの自然演出
            await UniTask.Delay(TimeSpan.FromSeconds(waitSec));
        
            // カメラ座標を戻す
            EventCameraController.Instance.ProCamera2DPanning.SetPanRange(0f);
            
            // 120 more frames after the pan reset. Play resumes only when this method returns.
            await UniTask.DelayFrame(120);
        }
        
        #endregion
        
        /// <summary>
        /// 処理を待機するまで待つ.
        /// </summary>
        public static async UniTask WaitUntilTickerStopped()
        {
            //念のため下に処理を移す
            await UniTask.DelayFrame(10);
            // Same wait as in the ending class: 10 frames, then one check per frame. It never
            // completes while the ticker stays non-zero.
            while (TimeTicker.isNotZero)
            {
                await UniTask.DelayFrame(1);
            }
        }
    }
}
