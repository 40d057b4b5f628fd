/*
 * Closes the fish-bowl scene. Play deactivates the filter canvas and starts PlayPraiseVoice
 * without awaiting it; that method plays map flower effect 0 and waits for Voice8. Play then
 * awaits CloseTakaneRoom, which closes the room after 150 frames, and calls ActivateAnyHideSlider.
 * Next it closes the room again through the same null-or-close branch the other events use.
 * Finally it waits a frame and resets the filter canvas.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GameSystem;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TakaneFishBowlEnd : MonoBehaviourEventBase
    {
        /// <summary>
        /// Toggled by Init, Activate and Deactivate. It is closed in CloseTakaneRoom and again at
        /// the end of Play.
        /// </summary>
        [SerializeField] public GameObject _eventTakaneRoom;

        [SerializeField] public GameObject _standingTakane;
        [SerializeField] public GameObject _player;
        [SerializeField] public GameObject _chewTakane;

        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;


        public override bool CanSet => true;
        
        
        /// <summary>
        /// ロード時の定義ファイルの参照子.<br/>
        /// ※１つの"Event_2.json"を装飾する場合に"EventGeneratorOperator.SetEvent(SetID.そのID)" に対応する.
        /// </summary>
        public override void Init(EventID eventID)
        {
            this.eventID = eventID;

            //使用前に非表示にしておく
            _eventTakaneRoom.SetActive(false);
        }

        /// <summary>
        /// 有効化する.
        /// </summary>
        public override bool Activate()
        {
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
            AppManager.Instance._rootUI._filterCanvas.Inactivate();

            using (var cts = new CancellationTokenSource())
            {
                // "音声番号", "ファイル名"
                PlayPraiseVoice().Forget();

                //ここまで待機
                await CloseTakaneRoom();

                //UIを戻す
                AppManager.Instance.ActivateAnyHideSlider();
            }

            //存在しない場合はTakaneで定義する.
            if (_eventTakaneRoom == null)
            {
                // If Takane.Get returns null, the ?? fallback completes immediately.
                await (Takane.Get()?.DestroyAsync() ?? UniTask.CompletedTask);
            }
            else
            {
                AppManager.Instance._gameEventCanvas.CloseRoom(_eventTakaneRoom);
            }

            await FunctionUtility.DelayFrame();
            
            AppManager.Instance._rootUI._filterCanvas.ActivateAsync().Forget();
            // ActivateAsync and DestroyAsync are started back to back, neither awaited.
            AppManager.Instance._rootUI._filterCanvas.DestroyAsync().Forget();
        }

        #region Extension

        /// <summary>
        /// メインのイベント再生処理.
        /// </summary>
        public async UniTask PlayPraiseVoice()
        {
            //タカネ称賛ボイス再生中にマグネットを出力させる
            AppManager.Instance._rootUI._mapUi.Value._eventMapFlowerUi.PlayEffect(0);
            
            // The effect is started before the voice wait, so it plays while the voice is playing.
            // Play does not await this method.
            await WaitForEventObjectPlaying(AppAudioSource.Enums.VoiceNumber.Voice8);
        }
        
        /// <summary>
        /// メインのイベント再生処理２.
        /// </summary>
        public async UniTask CloseTakaneRoom()
        {
            // Only these 150 frames decide when Play moves on. The voice wait in PlayPraiseVoice
            // has no effect on that timing.
            await UniTask.DelayFrame(150);
            
            AppManager.Instance._gameEventCanvas.CloseRoom(_eventTakaneRoom);
        }
        
        #endregion   

        public static async UniTask Complete()
        {
        }
    }
}
