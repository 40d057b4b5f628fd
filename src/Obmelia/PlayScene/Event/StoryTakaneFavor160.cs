/*
 * Sets up a kitchen event for Heroine7 covering cooking, a shared meal and dishwashing, gated on
 * three conditions: the event is not yet cleared, item S_5_0_04 is held and her favor is at least
 * 160. Activate tests these in that order, and the first failure returns false. Once the scene has
 * loaded, Play starts the event BGM when it is not already playing and awaits the story flow.
 * Outside gallery mode it then records the clear and restores the previous BGM. Complete succeeds
 * only on its first call, guarded by IsComplete.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// 好感度160以上の時に起きるイベント
    /// </summary>
    public class StoryTakaneFavor160 : MonoBehaviourEventBase, IHeroineEvent, ISleepStart, IAutoStartEvent
    {
        public const SpotID EventSpot = SpotID.Home;
        public const int EventSector = 4;
        /// <summary>
        /// The comparison in Activate is currentFavor &lt; NeedFavor. A favor of 160 passes, while
        /// 159 returns false.
        /// </summary>
        public const int NeedFavor = 160;
        
        [SerializeField] public GameObject _eventKitchen;
        /// <summary>
        /// キッチン
        /// </summary>
        #region Kitchen
        [Space]
        // 調理に使うフライパン
        [SerializeField] public GameObject _pan;
        // 料理するヒロイン
        [SerializeField] public GameObject _cookingTakane;
        // 首の向きを変えた料理するヒロイン
        [SerializeField] public GameObject _cookingTakaneTurnHead;
        // 帰ってきた時の登場で使用されるプレイヤー
        [SerializeField] public GameObject _entrancePlayer;
        /// <summary>
        /// These readonly positions are not serialized by Unity, so changing a kitchen spot means
        /// editing these values in code.
        /// </summary>
        public readonly Vector3 KitchenCookSpotPosition = new(-7.05f, 0f, -24.1f);
        public readonly Vector3 KitchenEntranceSpotPosition = new(-3.43f, 0f, -24.16f);
        // 料理するヒロインの横にいるプレイヤー
        [SerializeField] public GameObject _cookingTakaneSidePlayer;

        // 食卓テーブル
        [Space]
        // ヒロインが座る椅子
        [SerializeField] public GameObject _takaneChair;
        // 食卓テーブル
        [SerializeField] public GameObject _tableTakane;
        //　プレイヤーが座る椅子
        [SerializeField] public GameObject _playerChair;
        // 食卓テーブル
        [SerializeField] public GameObject _tablePlayer;
        [SerializeField] public GameObject _food1;
        [SerializeField] public GameObject _food2;
        public readonly Vector3 KitchenTableSpotPosition = new(-8.52f, 0f, -24.51f);
        
        // 洗い物場
        [Space]
        // 洗われた後の洗い物
        [SerializeField] public GameObject _emptySink;
        // 洗われる前の洗い物
        [SerializeField] public GameObject _dirtySink;
        // 洗い物をするヒロイン
        [SerializeField] public GameObject _dishingTakane;
        // 恥ずかしがる洗い物をするヒロイン
        [SerializeField] public GameObject _dishingTakaneShy;
        public readonly Vector3 KitchenWashingDishSpotPosition = new(-5.43f, 0f, -24.56f);
        #endregion

        [Space]
        [SerializeField] public AudioClip _bgm;
        [SerializeField] public AudioClip _doorAudioClip;
        public Sequence _sequence;
        public override string GalleryName
        {
            get
            {
                // Normal mode maps to the kitchen gallery entry, and every other mode falls back
                // to the debug entry.
                if (_isNormalMode)
                {
                    return "03_Heroine7_Kitchen";
                }
                return "99_Debug_Heroine7_Story_160";
            }
        }

        public override bool CanSet
        {
            get
            {
                // CanSet mirrors _isNormalMode, so outside normal mode the event cannot be set.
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
            // Clearing is checked before the item and favor checks. A saved clear therefore blocks
            // the event for good, whatever the item count or favor.
            if (GameSystem.Instance.SaveSystem.IsClearEvent(EventCharacter, this._eventID))
            {
                return false;
            }

            // Only a count above zero lets the event proceed. Activate reads the inventory without
            // changing it.
            if (GameSystem.Instance.InventoryManager.GetCount(ItemID.S_5_0_04) <= 0)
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
                // Returning before the BGM and save steps means an unloaded scene leaves music and
                // progress exactly as they were.
                return;
            }

            // Without the IsPlayBGM check, calling PlayBGM for the same clip could restart a track
            // that is already playing.
            if (_bgm != null && GameSystem.Instance.AudioManager.IsPlayBGM(_bgm) == false)
            {
                GameSystem.Instance.AudioManager.PlayBGM(_bgm);
            }

            var storyFlow = _TakaneStoryFavor160Flow();
            await storyFlow;

            //イベント鑑賞完了
            if (isGallery == false)
            {
                // The clear record pairs EventCharacter with this _eventID, which is the same pair
                // Activate's IsClearEvent check looks up.
                var clearEvent = new SaveData.ClearEventData();
                clearEvent._character = EventCharacter;
                clearEvent._eventID = _eventID;
                clearEvent._isClear = true;
                GameSystem.Instance.SaveSystem.AddClearEventData(clearEvent);
                // In gallery mode this step is skipped, so the previous BGM is not restored by
                // Play there.
                _TakaneStoryFavor160CompleteFlow().Forget();
            }

            async UniTask _TakaneStoryFavor160Flow()
            {
                await UniTask.CompletedTask;
            }

            // イベント終了へのフロー遷移
            async UniTask _TakaneStoryFavor160CompleteFlow()
            {
                await UniTask.CompletedTask;
                GameSystem.Instance.AudioManager.ReturnPrevBGM();
            }
        }

        /// <summary>
        /// IsComplete makes completion one-shot: the first call returns true and any repeat call
        /// returns false.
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
        
        public static async UniTask _TakaneStoryFavor160Loading()
        {
            await UniTask.CompletedTask;
        }
    }
}
