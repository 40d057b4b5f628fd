/*
 * Opens the fish-bowl scene in a living-room object that Init hides and Activate and Deactivate
 * toggle. Play hides sliders, pauses all DOTween tweens and waits for Voice8. It then starts
 * TurnTakaneHead unawaited and activates the filter canvas. After 15 frames it pauses all tweens
 * again, and after 15 more it resumes them. TurnTakaneHead waits until the player faces left, then
 * swaps the TV-watching pose for the turn-head pose.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GameSystem;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TakaneFishBowlStart : MonoBehaviourEventBase
    {
        /// <summary>
        /// Room root shown by Activate and hidden by Init and Deactivate.
        /// </summary>
        [SerializeField] public GameObject _eventLivingRoom;

        [SerializeField] public GameObject _watchingTVTakane;
        [SerializeField] public GameObject _turnHeadTakane;

        [SerializeField] public GameObject _standingPlayer;
        [SerializeField] public GameObject _turnHeadPlayer;


        public override bool CanSet => true;
        
        
        /// <summary>
        /// ロード時の定義ファイルの参照子.<br/>
        /// ※１つの"Event_2.json"を装飾する場合に"EventGeneratorOperator.SetEvent(SetID.そのID)" に対応する.
        /// </summary>
        public override void Init(EventID eventID)
        {
            this.eventID = eventID;

            //使用前に非表示にしておく
            _eventLivingRoom.SetActive(false);
        }

        /// <summary>
        /// 有効化する.
        /// </summary>
        public override bool Activate()
        {
            _eventLivingRoom.SetActive(true);

            return true;
        }
        
        /// <summary>
        /// 無効化する.
        /// </summary>
        public override bool Deactivate()
        {
            _eventLivingRoom.SetActive(false);

            return true;
        }

        /// <summary>
        /// メインのイベント再生処理.
        /// </summary>
        /// <returns></returns>
        public override async UniTask Play(bool isGallery)
        {
            AppManager.Instance.DeactivateAnyHideSlider();

            // DOTween.PauseAll pauses every active tween in the game, not only this event's. The
            // PlayAll at the end resumes all paused tweens, including any paused elsewhere.
            DOTween.PauseAll();

            //音声
            await WaitVoice();

            //前進動作
            TurnTakaneHead().Forget();

            // Runs right after TurnTakaneHead starts, without waiting for the player to finish
            // turning.
            AppManager.Instance._rootUI._filterCanvas.Activate();

            //プレイヤー立ち絵出現
            await FunctionUtility.DelayFrame(15);

            DOTween.PauseAll();

            await FunctionUtility.DelayFrame(15);

            // Play completes here, 30 frames after the filter canvas is activated. TurnTakaneHead
            // may still be waiting for the player to face left.
            DOTween.PlayAll();
        }
        
        #region Extension

        /// <summary>
        /// メインのイベント再生処理３.
        /// </summary>
        public async UniTask WaitVoice()
        {
            await WaitForEventObjectPlaying(AppAudioSource.Enums.VoiceNumber.Voice8);
        }

        /// <summary>
        /// メインのイベント再生処理４.
        /// </summary>
        public async UniTask TurnTakaneHead()
        {
            //Visibleの解除
            EventCameraController.Instance.ProCamera2DAddonCameras.ReleaseVisibleLock();

            //左を正面にして、それっぽく後ろを引かれる
            AppManager.Instance._rootUI.GetPlayerCharacter.StandUp(DirectionType.Left);

            // Checks Facing once per Update with no frame limit. If it never becomes Left, the
            // pose swap below never happens.
            while (AppManager.Instance._rootUI.GetPlayerCharacter.Facing != DirectionType.Left)
            {
                await UniTask.Yield(PlayerLoopTiming.Update);
            }

            await UniTask.DelayFrame(6);

            _watchingTVTakane.SetActive(false);
            _turnHeadTakane.SetActive(true);
        }

        /// <summary>
        /// メインのイベント再生処理５.
        /// </summary>
        public static async UniTask WaitTurn()
        {
            // Waits a fixed 145 frames and returns.
            await UniTask.DelayFrame(145);
        }
        
        #endregion
    }
}
