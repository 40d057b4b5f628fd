/*
 * Defines the Takane story event that starts at sleep once her favor reaches 100. Activate shows
 * the Takane room, and Play defers the story to FirstStep. One helper forces the fan-fix-failed
 * event when favor is below 50, and another waits until the living-area blanket sector is current.
 */
using Sirenix.OdinInspector;
using Cysharp.Threading.Tasks;
using SH.Constant;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// 타카네 호감도 100이상 시작 스토리
    /// 미니게임 실패시 바로 다음의 스토리는 호감도 50초과와 동일하다
    /// </summary>
    public partial class StoryTakaneFavor100 : MonoBehaviourEventBase, IHeroineEvent, ISleepStart, IAutoStartEvent
    {
        [SerializeField] public GameObject _eventTakaneRoom;
        public const int NeedFavor = 100;

        public override string GalleryName => "마음을 담은 선물";
        /// <summary>
        /// The event can be set only while Takane's favor is 100 or more.
        /// </summary>
        public override bool CanSet => GameSystem.Instance.PlayTimeSystem.Favor.IsCharacterFavor100Plus(CharacterID.Takane);
        public CharacterID HeroineID => CharacterID.Takane;
        /// <summary>
        /// Names StoryTakaneFavor50 as the event that comes before this one.
        /// </summary>
        public EventID PrevEvent => EventID.StoryTakaneFavor50;
        public CharacterID EventCharacter => CharacterID.Takane;

        #region Event Play
        // 이벤트 초기화
        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        // 이벤트 발생
        public override bool Activate()
        {
            if (!base.Activate())
            {
                return false;
            }

            _eventTakaneRoom.SetActive(true);

            return true;
        }

        public override bool Deactivate()
        {
            return base.Deactivate();
        }

        public override async UniTask Play(bool isGallery)
        {
            await base.Play(isGallery);
            var token = this.GetCancellationTokenOnDestroy();

            // The story itself runs in FirstStep, which receives the gallery flag.
            await FirstStep(isGallery);
        }
        #endregion

        /// <summary>
        /// Forces StoryTakaneFanFixFailed only when Takane's favor is below 50; at 50 or more it
        /// does nothing.
        /// </summary>
        public void CheckNextEventCondition()
        {
            // 매니저에서 뽑아옴.
            if (!GameSystem.Instance.PlayTimeSystem.Favor.IsCharacterFavor50Plus(CharacterID.Takane)) GameSystem.Instance.EventSystem.ForceActiveEvent(EventID.StoryTakaneFanFixFailed);
        }

        /// <summary>
        /// Checks every 100 ms and returns only once the current spot is LivingAreaSpot and the
        /// sector is SastaOnBlanket together; it takes no cancellation token, so it keeps waiting
        /// until both hold.
        /// </summary>
        public static async UniTask BackToDefaultPosition()
        {
            // 중앙으로 원상 복귀내 ㅋ
            while (
                    GameSystem.Instance.SpotSystem.CurrentSpot != SpotID.LivingAreaSpot ||
                    GameSystem.Instance.SpotSystem.CurrentSectorID != LivingAreaSectorID.SastaOnBlanket
                  )
            {
                await UniTask.Delay(100);
            }
        }
    }
}
