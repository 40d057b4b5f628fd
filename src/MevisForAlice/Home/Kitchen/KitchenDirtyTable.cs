/*
 * Lets the player clean a dirty kitchen table. Whether it needs cleaning is read from the
 * time-keyed sprites, and the table becomes interactable whenever that holds, both on Show and on
 * every local-time change. Hovering swaps to the highlight sprite and shows the bubble. A click
 * runs the dish-washing mini-game through the global fade and then decides whether the table stays
 * clickable.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class KitchenDirtyTable : SpotObject, ISubscriber, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites = new();
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites = new();
        [SerializeField] [Space] public InteractBubble _bubble;
        public bool _interactable;

        public Sprite NormalSprite => _normalSprites.FirstOrDefault(x => x.Key <= TimeManager.GlobalCurrentTime).Value;
        public Sprite HighlightSprite => _highlightSprites.FirstOrDefault(x => x.Key <= TimeManager.GlobalCurrentTime).Value;
        /// <summary>
        /// This is true when the first entry at or before the current time has a normal sprite, so
        /// a time with no sprite means the table counts as clean.
        /// </summary>
        public bool NeedClean => _normalSprites.FirstOrDefault(x => x.Key <= TimeManager.GlobalCurrentTime).Value;

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                _spriteRenderer.sprite = NormalSprite;
                _bubble.Hide();
            }
        }

        public void SubscribeObserver()
        {
            // The subscription is held in SafeDisposableHandle. Its callback only resets
            // Interactable and returns an already completed task.
            SafeDisposableHandle.Add(TimeManager.Instance
                .Observe(TimeManager.LocalCurrentTime, time =>
                {
                    Interactable = NeedClean;
                    return UniTask.CompletedTask;
                })
            );
        }

        public override void Show()
        {
            Interactable = NeedClean;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable) return;

            _spriteRenderer.sprite = HighlightSprite;
            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Interactable) return;

            _spriteRenderer.sprite = NormalSprite;
            _bubble.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable) return;

            Interactable = false;

            var cleaned = await GlobalFadeManager.Instance.StartSequence(() => MiniGameUtility.StartGame(MiniGameID.MINI_DISH_WASHING, this));
            // A failed mini-game re-enables the table. In either case, the table is re-enabled and
            // a fade-in is started only while the time-keyed sprites still say it needs cleaning,
            // since NeedClean does not look at the mini-game result.
            if (cleaned == false)
            {
                Interactable = true;
            }

            if (NeedClean == false)
                return;

            Interactable = true;
            GlobalFadeManager.Instance.StartFadeIn(null);
        }
    }
}
