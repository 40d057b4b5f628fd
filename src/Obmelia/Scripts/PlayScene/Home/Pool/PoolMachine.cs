/*
 * Hover and click handling for a pool machine in the home scene. Its sprite is picked by the
 * current time, and hovering swaps in the highlight sprite and shows a bubble. A click needs the
 * Present time and a confirmed popup. It then checks that the present timeline is still current
 * and that the player's character stands at the pool-site map point, and broadcasts a
 * minigame-activation message. Any published MiniGameID shows a coin popup. Hover checks the raw
 * flag while clicks check Interactable, so highlighting also works outside Present.
 */
using Cysharp.Threading.Tasks;
using MessagePipe;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Pool
{
    public class PoolMachine : SpotObject, ISubscriber, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        [Space(10)]
        [SerializeField] public InteractBubble _bubble;

        /// <summary>
        /// Both sprite properties look up the dictionary by the current time, so each time the
        /// object can be hovered in needs an entry in both dictionaries.
        /// </summary>
        public Sprite NormalSprite => _normalSprites[MultiverseSystem.CurrentMultiverse.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[MultiverseSystem.CurrentMultiverse.CurrentTime];

        public override bool Interactable
        {
            get
            {
                // Only in Present does the stored flag count; any other time reports false. The
                // setter below still stores the value, so enabling it in another time takes effect
                // once Present is current.
                return
                MultiverseSystem.CurrentMultiverse.CurrentTime switch
                {
                    TimeID.Present => _interactable,
                    _ => false
                };
            }
            set => _interactable = value;
        }

        public bool _interactable;

        public void SubscribeObserver()
        {
            // Every MiniGameID message, whatever its value, reaches OnCompleteMinigame, and each
            // call to this method registers the handler again.
            GlobalMessagePipe.GetSubscriber<MiniGameID>().Subscribe(OnCompleteMinigame);
        }

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!_interactable) return;

            _bubble.Show();
            _spriteRenderer.sprite = HighlightSprite;
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            if (!_interactable) return;

            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        /// <summary>
        /// The method is async void, so the popup await returns control to the event system; the
        /// game state can change before the checks after it run.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable) return;

            // The present timeline is captured before the popup so the comparison after the await
            // can tell whether the player left it while the popup was open.
            if (MultiverseSystem.CurrentMultiverse.TryGetTimeline(TimeID.Present, out var presentTimeline))
            {
                var result = await HomeManager.Instance.GetGameStateGroup<HomeRoomGameState>().PopupImageText("ねぇ！それ見て！かわいいの咥えてるー！", "{Nanami}ナナミ");

                // A declined or cancelled popup ends the click with no effect.
                if (!result) return;

                if (MultiverseSystem.CurrentMultiverse.CurrentTimeline == presentTimeline)
                {
                    // The current player's character must be on the map point tied to
                    // FlagID.CHR_PresentPoolSitePoint; elsewhere the click only shows the popup.
                    if (HomeCharacterManager.Instance.GetCharacter(ObmeliaSystem.userData.CurrentPlayerID).currentMapPoint == HomeRoomMap.Instance.GetMapPointByFlagID(FlagID.CHR_PresentPoolSitePoint))
                    {
                        // Navigation is enabled only when Broadcast reports true.
                        if (EventHub.Broadcast(new OnActiveMinigameTakaneRoomToPresentMessage() { message = "◆STEAMVRP" }))
                        {
                            MinigameNavigateSystem.IsAbleToNavigate = true;
                        }
                    }

                    return;
                }
            }
        }

        public void OnCompleteMinigame(MiniGameID miniGameID)
        {
            // The popup is fire-and-forget, and miniGameID is ignored, so completing any minigame
            // shows this text.
            HomeManager.Instance.GetGameStateGroup<HomeRoomGameState>().PopupImageText($"プールマシンからコインが出てきた！", "{Nanami}ナナミ").Forget();
        }
    }
}
