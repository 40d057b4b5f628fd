/*
 * Turns a dirty second-floor spot into a clickable target that opens a cleaning mini game, Dust or
 * Spider depending on the time, and reports the second-floor cleaning step to the current mission.
 * Sprites come from tables keyed by the current TimeID. Show picks the highlight sprite only while
 * the mission index is 5. Assigning through the Interactable property also calls the bubble's
 * SetTrigger, while the pointer and click handlers write the field directly. Once
 * SubscribeObserver has run, completing a Dust, Spider or Butterfly mini game switches interaction
 * off through the property.
 */
using System;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Home.LivingRoom;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.SecondFloor
{
    public class SecondDirtyFloor : SpotObject, ISubscriber, IPointerEnterHandler, IPointerExitHandler,
        IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;

        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [SerializeField] [Space] public InteractBubble _bubble;

        public bool _interactable;

        public Sprite NormalSprite => _normalSprites.TryGetValue(PublicDataModel.instance.UserData.CurrentTime,
            out Sprite sprite)
            ? sprite
            : null;

        public Sprite HighlightSprite => _highlightSprites.TryGetValue(PublicDataModel.instance.UserData.CurrentTime,
            out Sprite sprite)
            ? sprite
            : null;

        /// <summary>
        /// True only when the current mission index is exactly 5; Show repeats the same check
        /// inline.
        /// </summary>
        public bool NeedClean => PublicDataModel.instance.UserData.CurrentMission.Index == 5;

        /// <summary>
        /// Each assignment refreshes the bubble through SetTrigger, even when the value does not
        /// change.
        /// </summary>
        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;

                _bubble.SetTrigger();
            }
        }

        #region ISubscriber

        public void SubscribeObserver()
        {
            this.AddObserver(OnCompletedMiniGameHnadler, EventKey.OnCompletedMiniGame);
        }

        #endregion

        public override void Show()
        {
            // For example, mission index 5 gives the highlight sprite, and 4 or 6 gives the normal
            // sprite for the current time.
            _spriteRenderer.sprite = PublicDataModel.instance.UserData.CurrentMission.Index == 5
                ? HighlightSprite
                : NormalSprite;

            _bubble.SetTrigger();
        }

        #region Handler

        void OnCompletedMiniGameHnadler(MiniGameID miniGameID)
        {
            // Butterfly also ends interaction here, although this spot only launches Dust or
            // Spider.
            if (miniGameID == MiniGameID.Dust || miniGameID == MiniGameID.Spider || miniGameID == MiniGameID.Butterfly)
            {
                // Goes through the property rather than the field, so the bubble trigger is
                // refreshed too.
                Interactable = false;
            }
        }

        #endregion
        

        #region IPointerEnterHandler

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable == false)
            {
                return;
            }

            // Same lookup as HighlightSprite; gives null when the current time has no entry.
            _spriteRenderer.sprite = _highlightSprites.TryGetValue(PublicDataModel.instance.UserData.CurrentTime,
                out Sprite sprite)
                ? sprite
                : null;
            _bubble.Show();
        }

        #endregion

        #region IPointerExitHandler

        public void OnPointerExit(PointerEventData eventData)
        {
            // Resets to the normal sprite without checking _interactable.
            _spriteRenderer.sprite = _normalSprites.TryGetValue(PublicDataModel.instance.UserData.CurrentTime,
                out Sprite sprite)
                ? sprite
                : null;
            _bubble.Hide();
        }

        #endregion

        #region IPointerClickHandler

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable == false)
            {
                return;
            }

            // Cleared before the await, so further clicks stop at the guard above while the popup
            // is open.
            _interactable = false;
            _bubble.Hide();

            // Night and Spring give Dust, and Summer and Autumn give Spider; any other TimeID
            // throws after the field was already cleared.
            MiniGameID miniGameID = PublicDataModel.instance.UserData.CurrentTime switch
            {
                TimeID.NightTime => MiniGameID.Dust,
                TimeID.SpringTime => MiniGameID.Dust,
                TimeID.SummerTime => MiniGameID.Spider,
                TimeID.AutumnTime => MiniGameID.Spider,
                _ => throw new ArgumentOutOfRangeException()
            };
            // A false result makes the spot clickable again, but the GameOver request and mission
            // completion below still run.
            if (await MiniGamePopup.OpenLeaveGuestRoomMiniGameAsync(miniGameID) == false)
            {
                _interactable = true;
            }

            EnvironmentManager.instance.ActiveMiniGame.StateMachine.RequestStateChange(MiniGameState.GameOver);

            // Told only after the mini game state change has been requested.
            PublicDataModel.instance.UserData.CurrentMission.OnCompletedCleanSecondFloor();
        }

        #endregion
    }
}
