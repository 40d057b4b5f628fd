/*
 * Combines a working fan and a broken fan under one living-room spot. Fan picks which one to
 * display from whether the fan mini-game can still be cleared, and it hands Interactable through
 * to the broken fan. BrokenFan swaps between per-time normal and highlight sprites on hover, shows
 * a fix bubble whose callback belongs to the owning Fan, and starts the fan mini-game on click.
 * Fan.Init must run before any hover, because BrokenFan reads _fan when it builds the bubble.
 * Fan.SubscribeObserver connects the clear event to switching back to the working fan.
 */
using Cysharp.Threading.Tasks;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class BrokenFan : MonoBehaviour, IShowable, IInitializable<Fan>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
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
        /// <summary>
        /// This is assigned only through Init, so it stays unset until the owning Fan has been
        /// initialised.
        /// </summary>
        public Fan _fan;
        public bool _interactable;

        public Sprite NormalSprite => _normalSprites[ClockManager.GetInstance().CurrentTime];

        public Sprite HighlightSprite => _highlightSprites[ClockManager.GetInstance().CurrentTime];

        public bool Interactable { get => _interactable; set => _interactable = value; }


        public void Init(Fan fan)
        {
            _fan = fan;
        }

        public void Show()
        {
            // This only swaps the sprite and never activates the object, so Show and Hide leave
            // its active state unchanged.
            _spriteRenderer.sprite = NormalSprite;
        }

        public void Hide() { }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // The bubble's callback goes to the parent Fan's TriggerBubbleEvent, not to a handler
            // on this component.
            _bubble.Init(TranslationHelper.GetContent(TextID.Fix), InteractBubble.Position.LEFT, _fan.TriggerBubbleEvent);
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

            // When the helper returns false, a popup with the fix texts is shown in its place.
            bool play = await MiniGameHelper.PlayMiniGameAsync(MiniGameID.LivingRoomFan);
            if (!play)
            {
                await UIHelper.ShowInformationPopupAsync(TranslationHelper.GetContent(TextID.ToFix), TranslationHelper.GetContent(TextID.FixFan));
            }
        }
    }

    public class Fan : SpotObject, IInitializable, ISubscriber, ITimelyRefresh
    {
        [SerializeField]
        public NormalFan _normalFan;
        [SerializeField]
        public BrokenFan _brokenFan;
        /// <summary>
        /// This is evaluated on every access, so Show reflects the mini-game state at the moment it
        /// is called.
        /// </summary>
        public bool NeedFix => MiniGameHelper.CanBeCleared(MiniGameID.LivingRoomFan);

        /// <summary>
        /// The flag is stored on the broken fan, and Fan keeps no value of its own.
        /// </summary>
        public override bool Interactable { get => _brokenFan.Interactable; set => _brokenFan.Interactable = value; }

        public void Init()
        {
            _brokenFan.Init(this);
        }

        public void SubscribeObserver()
        {
            MiniGameEventObserver.GetInstance().Subscribe(MiniGameEventID.LivingRoomFanCleared, OnMiniGameCleared);
        }

        public override void Show()
        {
            if (NeedFix)
            {
                _normalFan.Hide();
                _brokenFan.Show();
            }
            else
            {
                _normalFan.Show();
                _brokenFan.Hide();
            }
        }

        public override void Hide()
        {
            gameObject.SetActive(false);
        }

        public void RefreshTimely()
        {
            // Both halves are refreshed for the new time. The broken fan's Show only updates its
            // sprite, so the working fan's state is not affected.
            _normalFan.RefreshTimely();
            _brokenFan.Show();
        }

        private void OnMiniGameCleared(MiniGameID miniGameID)
        {
            // For this fan's mini-game only, the display is switched directly without checking
            // NeedFix again.
            if (miniGameID == MiniGameID.LivingRoomFan)
            {
                _normalFan.Show();
                _brokenFan.Hide();
            }
        }
    }
}
