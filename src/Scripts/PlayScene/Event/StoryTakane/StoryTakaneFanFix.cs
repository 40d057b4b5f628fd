/*
 * Runs a Takane story event in the living room. Activate spawns a copy of the fan-fix Takane
 * object and shows the event living room. Play starts the music and the first dialogue, moves the
 * player and Takane to the living-room spot, and waits until the fan-fix highlight is chosen.
 * Complete hides and destroys the spawned copy, then hands off to the base class, so Activate must
 * have run first.
 */
using Sirenix.OdinInspector;
using Cysharp.Threading.Tasks;
using SH.Constant;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using SH.UI;
using SH.Data;

namespace Obmelia.PlayScene.Event
{
    public partial class StoryTakaneFanFix : MonoBehaviourEventBase, IHeroineEvent
    {
        /// <summary>
        /// Parent that Activate places the spawned fan-fix Takane copy under.
        /// </summary>
        [SerializeField] public Transform _fanFixTakaneParent;

        [SerializeField] public GameObject _fanFixTakane;
        [SerializeField] public GameObject _realFan;

        [Space(30)]
        [SerializeField] public GameObject _eventLivingRoom;
        [SerializeField] public GameObject _player;

        [SerializeField] public Transform _entrance;
        [SerializeField] public Transform _frontFan;

        [SerializeField] public GameObject _brokenFan;
        [SerializeField] public GameObject _normalFan;

        [Space(30)]
        [SerializeField] public AudioClip _bgm;

        public bool _isMiniGameDone;
        public bool _isFavorIncreased;

        public const int IncreaseFavorAmount = 7;

        // 내부 상태
        public GameObject _fanFixTakaneInstance;

        public override string GalleryName => "주공 선풍기 수리";
        /// <summary>
        /// Checked through the favor system, so the event can be set only while Takane's favor is
        /// 50 or more.
        /// </summary>
        public override bool CanSet => GameSystem.Instance.PlayTimeSystem.Favor.IsCharacterFavor50Plus(CharacterID.Takane);
        public CharacterID HeroineID => CharacterID.Takane;
        public CharacterID EventCharacter => CharacterID.Takane;
        public SpotID EventSpot => SpotID.LivingRoomSpot;
        public int EventSector => (int)LivingRoomSectorID.LivingRoomSofa;

        #region Event Play
        // 이벤트 초기화
        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        // 이벤트 발생
        public override bool Activate()
        {
            // When the base class refuses activation nothing is spawned, which leaves
            // _fanFixTakaneInstance unset for a later Complete.
            if (!base.Activate())
            {
                return false;
            }

            // e_C31
            _fanFixTakaneInstance = Instantiate(_fanFixTakane, _fanFixTakaneParent, false);
            // The copy keeps its local transform under the parent because worldPositionStays is
            // false, and it is switched on here whatever the template's own active state.
            _fanFixTakaneInstance.SetActive(true);

            _eventLivingRoom.SetActive(true);

            return true;
        }

        public override bool Deactivate()
        {
            return base.Deactivate();
        }

        public override async UniTask Play(bool isGallery)
        {
            await base.Play(isGallery);
            // The token is cancelled when this component is destroyed; only the BGM call receives
            // it.
            var token = this.GetCancellationTokenOnDestroy();

            await BeforeMiniGame();

            // 미니게임 전
            async UniTask BeforeMiniGame()
            {
                await SoundManager.Instance.PlayBGM(_bgm, 1.5f, true, true, token);
                await Dialogue(1);

                // 고장 난 선풍기 위치
                GameSystem.Instance.SpotSystem.CharacterMove(CharacterID.Player, SpotID.LivingRoomSpot);
                GameSystem.Instance.SpotSystem.CharacterMove(EventCharacter, SpotID.LivingRoomSpot);

                GameSystem.Instance.SpotSystem.ShowNextObj(EventID.StoryTakaneFanFix);

                // 선풍기 수리는 확실하게 안할 수 있게 ㅎㅎ
                UIManager.Instance.MovingScreen.SetInteraction(UISoundType.MiniGame);
                // Direct cast: throws if the FanFix entry's IHighlightable is not a
                // FanFixHighlightable, and the dictionary lookup throws if the key is missing.
                var highlightable = (FanFixHighlightable)GameSystem.Instance.SpotSystem.HighlightableDictionary[SectorHighlightableID.FanFix].GameObject.GetComponent<IHighlightable>();
                HighlightableHandler.Instance.AddHighlightable(1, highlightable);

                // When the callback reports the FanFix sector, it marks the interaction done at
                // once and switches to the common sound; the click listener added afterwards sets
                // the same flag.
                UIManager.Instance.MovingScreen.SetInteraction((_highlightSectorID) =>
                {
                    if (_highlightSectorID == SectorHighlightableID.FanFix)
                    {
                        UIManager.Instance.MovingScreen.IsInteractionDone = true;

                        UIManager.Instance.MovingScreen.SetInteraction(UISoundType.Common);
                        highlightable.OnClick.AddListener(() => UIManager.Instance.MovingScreen.IsInteractionDone = true);
                    }
                });

                // Polls the flag every Update; if it is already true when this line is reached,
                // the wait returns immediately.
                await UniTask.WaitUntil(() => UIManager.Instance.MovingScreen.IsInteractionDone, PlayerLoopTiming.Update);
                // Removal comes after the wait, so the highlight stays registered for as long as
                // the player can choose it.
                HighlightableHandler.Instance.RemoveHighlightable(highlightable);
            }
        }

        public override UniTask<bool> Complete()
        {
            _IsPlaying = false; // Play() 완료 후 StartNoneEvent() 가 재호출 되는 버그땜에.. 임시.

            // Relies on Activate having created the instance; if it did not, the field is null and
            // this line throws.
            _fanFixTakaneInstance.SetActive(false);
            Destroy(_fanFixTakaneInstance.gameObject);

            return base.Complete();
        }
        #endregion
    }
}
