/*
 * Sets up a living room, bathroom and bedroom event for Heroine7 that can start only if it has not
 * been cleared, a required item is held and her favor is at least 130. Activate checks those three
 * conditions in that order. Play requires the scene to be loaded first. It then starts the event
 * BGM, awaits the story flow and, outside gallery mode, saves the event as cleared before
 * restoring the previous BGM. Complete flips IsComplete once and reports whether this call did so.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// 好感度130以上の時に起きるイベント
    /// </summary>
    public class StoryTakaneFavor130 : MonoBehaviourEventBase, IHeroineEvent, ISleepStart, IAutoStartEvent
    {
        public const SpotID EventSpot = SpotID.Home;
        public const int EventSector = 2;
        /// <summary>
        /// Activate rejects the event only when currentFavor &lt; 130, so a favor of exactly 130
        /// qualifies while 129 does not.
        /// </summary>
        public const int NeedFavor = 130;
        [SerializeField] public GameObject _eventLivingRoom;
        /// <summary>
        /// リビング
        /// </summary>
        #region LivingRoom
        // バスルーム
        [Space]
        [SerializeField] public GameObject _eventBathRoom;
        [SerializeField] public GameObject _bathRoomSlipTakane;
        [SerializeField] public GameObject _bathRoomEntrancePlayer;
        /// <summary>
        /// Unity does not serialize readonly fields, so these staging coordinates are fixed in code
        /// and cannot be edited in the Inspector.
        /// </summary>
        public readonly Vector3 BathRoomEntranceSpotPosition = new(-3.98f, 0f, 1.72f);
        [SerializeField] public GameObject _bathPlayer;
        // 開く前のドア
        [SerializeField] public GameObject _closeBathDoor;
        // 開いたドア
        [SerializeField] public GameObject _openBathDoor;

        [Space]
        [SerializeField] public GameObject _eventTakaneRoom;
        [SerializeField] public GameObject _takaneRoomSitTakaneAndPlayer;
        [SerializeField] public GameObject _takaneRoomLieTakaneAndPlayer;
        public readonly Vector3 TakaneRoomSpotPosition = new(10.29f, 0f, 5.29f);
        public readonly Vector3 TakaneRoomBedSpotPosition = new(10.03f, 0f, 5.81f);
        
        [Space]
        [SerializeField] public AudioClip _bgm;
        public readonly Vector3 BathRoomDoorSpotPosition = new(-6.67f, 0f, 1.31f);
        #endregion
        public Sequence _sequence;
        public override string GalleryName
        {
            get
            {
                // _isNormalMode comes from the base class and picks between the normal living room
                // gallery entry and a debug entry.
                if (_isNormalMode)
                {
                    return "01_Heroine7_LivingRoom";
                }
                return "99_Debug_Heroine7_Story_130";
            }
        }

        public override bool CanSet
        {
            get
            {
                // The event can be set only in normal mode; any other mode returns false.
                if (_isNormalMode)
                {
                    return true;
                }
                return false;
            }
        }
        public CharacterID HeroineID => CharacterID.Heroine7;
        public EventID PrevEvent
        {
            get { return EventID.Sleeping_Normal; }
        }
        public CharacterID EventCharacter
        {
            get { return CharacterID.Heroine7; }
        }

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        /// <summary>
        /// イベント発生条件を満たしているか
        /// </summary>
        /// <returns>イベントは発生できるか</returns>
        public override bool Activate()
        {
            // The cleared check comes first, so once Play has saved this event as cleared, every
            // later Activate call returns false.
            if (GameSystem.Instance.SaveSystem.IsClearEvent(EventCharacter, this._eventID))
            {
                return false;
            }

            // A count of zero or below blocks the event, and any positive count passes. The item
            // is only checked, not removed.
            if (GameSystem.Instance.InventoryManager.GetCount(ItemID.S_5_0_02) <= 0)
            {
                return false;
            }
            if (GameSystem.Instance.CharacterManager.GetCharacter(EventCharacter).currentFavor < NeedFavor)
            {
                return false;
            }
            return true;
        }
        public override bool Deactivate()
        {
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            //シーンがロード済みか
            if (LoadCompleted == false)
            {
                return;
            }

            // A null clip means no music change. The IsPlayBGM guard keeps a track that is already
            // playing from being restarted.
            if (_bgm != null && GameSystem.Instance.AudioManager.IsPlayBGM(_bgm) == false)
            {
                GameSystem.Instance.AudioManager.PlayBGM(_bgm);
            }

            var storyFlow = TakaneStoryFavor130Flow();
            await storyFlow;

            //イベント鑑賞完了
            if (isGallery == false)
            {
                // Progress is written only outside gallery mode, so replaying from the gallery
                // leaves the save data and the current BGM untouched.
                var clearEvent = new SaveData.ClearEventData();
                clearEvent._character = EventCharacter;
                clearEvent._eventID = _eventID;
                clearEvent._isClear = true;
                GameSystem.Instance.SaveSystem.AddClearEventData(clearEvent);
                // The returned task is discarded with Forget rather than awaited, so Play does not
                // wait on the BGM restore.
                TakaneStoryFavor130CompleteFlow().Forget();
            }

            async UniTask TakaneStoryFavor130Flow()
            {
                await UniTask.CompletedTask;
            }

            // イベント終了へのフロー遷移
            async UniTask TakaneStoryFavor130CompleteFlow()
            {
                await UniTask.CompletedTask;

                GameSystem.Instance.AudioManager.ReturnPrevBGM();
            }
        }

        /// <summary>
        /// The first call marks the event complete and returns true. Every later call returns false
        /// and changes nothing.
        /// </summary>
        public override UniTask<bool> Complete()
        {
            if (IsComplete)
            {
                return UniTask.FromResult(false);
            }

            IsComplete = true;
            return UniTask.FromResult(true);
        }
        
        public static async UniTask TakaneStoryFavor130Loading()
        {
            await UniTask.CompletedTask;
        }
    }
}
