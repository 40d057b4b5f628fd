/*
 * Makes a galaxy-star spot available only at night. Show activates or deactivates it according to
 * whether the clock is in NIGHT, and both the hover and click handlers check the same condition
 * again before acting. A click closes the bubble, starts the galaxy-star mini-game, and shows a
 * study popup if the helper returns false. SubscribeObserver makes clearing this mini-game run
 * Show again.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class AsamiRoomGalaxyStar : SpotObject, ISubscriber, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public InteractBubble _bubble;
        public bool _interactable;

        public bool CanPlay => ClockManager.GetInstance().IsTimeIn(TimeID.NIGHT);

        public override bool Interactable { get => _interactable; set => _interactable = value; }

        public void SubscribeObserver()
        {
            MiniGameEventObserver.GetInstance().Subscribe(MiniGameEventID.AsamiRoomGalaxyStarCleared, OnMiniGameCleared);
        }

        public override void Show()
        {
            _gameObject.SetActive(CanPlay);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // If the spot is hovered outside NIGHT while still active, this check keeps the bubble
            // closed.
            if (!CanPlay)
            {
                return;
            }

            // Unlike the spaceship spot, this bubble opens to the left.
            _bubble.Init(TranslationHelper.GetContent(TextID.DiscussionOrInspection), InteractBubble.Position.LEFT, TriggerBubbleEvent);
            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _bubble.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            // Closing the bubble first means any click dismisses it, whatever the time.
            _bubble.Hide();

            if (!CanPlay)
            {
                return;
            }

            bool play = await MiniGameHelper.PlayMiniGameAsync(MiniGameID.AsamiRoomGalaxyStar);
            if (!play)
            {
                await UIHelper.ShowInformationPopupAsync(TranslationHelper.GetContent(TextID.ToStudy), TranslationHelper.GetContent(TextID.WatchStar), 200);
            }
        }

        private void OnMiniGameCleared(MiniGameID miniGameID)
        {
            // Only the galaxy-star ID refreshes visibility, and clear events for other mini-games
            // pass through.
            if (miniGameID == MiniGameID.AsamiRoomGalaxyStar)
                Show();
        }
    }
}
