/*
 * Shows a dirty living-room floor spot only while the food-waste total is above zero. Its sprite
 * changes with the current time of day and with pointer hover, and a click starts a cleaning
 * mini-game. SubscribeObserver must be called for the spot to run Show again when that mini-game
 * is cleared, so its visibility is checked against the waste sum once more. Both sprite
 * dictionaries are read on every access, so each TimeID the clock can report needs an entry in
 * both.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class LivingRoomDirtyFloor : SpotObject, ISubscriber, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public SpriteRenderer _spriteRenderer;
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        [Space]
        [SerializeField]
        public InteractBubble _bubble;
        public bool _interactable;

        /// <summary>
        /// Looks up the clock's current time on every read, so the sprite follows time changes
        /// without being cached.
        /// </summary>
        public Sprite NormalSprite => _normalSprites[ClockManager.GetInstance().CurrentTime];
        
        public Sprite HighlightSprite => _highlightSprites[ClockManager.GetInstance().CurrentTime];

        /// <summary>
        /// A sum of zero or less leaves the floor inactive when Show runs.
        /// </summary>
        public bool NeedClean => FoodWasteManager.GetInstance().FoodWasteSum > 0;
        public override bool Interactable { get => _interactable; set => _interactable = value; }

        public void SubscribeObserver()
        {
            MiniGameEventObserver.GetInstance().Subscribe(MiniGameEventID.LivingRoomDirtyFloorCleared, OnMiniGameCleared);
        }

        public override void Show()
        {
            // Visibility is set before the sprite, so an inactive floor still gets the correct
            // sprite for when it is shown again.
            _gameObject.SetActive(NeedClean);
            _spriteRenderer.sprite = NormalSprite;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _bubble.Init(TranslationHelper.GetContent(TextID.Clean), InteractBubble.Position.LEFT, TriggerBubbleEvent);
            _bubble.Show();

            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            _bubble.Hide();
            // When the helper returns false, an information popup with the cleaning texts appears
            // in place of the mini-game.
            bool play = await MiniGameHelper.PlayMiniGameAsync(MiniGameID.LivingRoomDirtyFloor);
            if (!play)
            {
                await UIHelper.ShowInformationPopupAsync(TranslationHelper.GetContent(TextID.ToClean), TranslationHelper.GetContent(TextID.CleanDirty));
            }
        }

        private void OnMiniGameCleared(MiniGameID miniGameID)
        {
            // The observer can deliver other mini-game IDs, and only this floor's ID triggers a
            // refresh.
            if (miniGameID == MiniGameID.LivingRoomDirtyFloor)
                Show();
        }
    }
}
