/*
 * Models a lobby spot with a normal variant and a messy variant. Visibility follows the current
 * time type, and a finished mini-game event clears the messy variant. Carrier owns both children,
 * decides which is visible, and forwards its Interactable to the messy one. The messy child
 * reports clicks back through its Carrier, so its Init(Carrier) must run before any click. Hiding
 * the messy child only disables its renderer, while clearing deactivates its GameObject, and only
 * clearing changes NeedFix.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public class Carrier : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalCarrier _normalCarrier;
        [SerializeField] public MessyCarrier _messyCarrier;

        /// <summary>
        /// Reads the messy child's GameObject active flag, not its renderer state, so Hide leaves
        /// this true; only OnFinishedMiniGame turns it false.
        /// </summary>
        public bool NeedFix => _messyCarrier.gameObject.activeSelf;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // Day shows the normal variant and hides the messy one, and Night hides both; any
            // other time type matches no case and leaves both as they were.
            switch (CoreMachine.I.time.currentTime.type)
            {
                case TimeType.Day:
                    _normalCarrier.Show();
                    _messyCarrier.Hide();
                    break;

                case TimeType.Night:
                    _normalCarrier.Hide();
                    _messyCarrier.Hide();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeObserver()
        {
            // Until this runs, a FinishedFixBroom broadcast does not reach this Carrier and the
            // messy variant stays active.
            Messenger<MiniGameID>.AddListener(GameEvent<MiniGameID>.FinishedFixBroom, OnFinishedMiniGame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            // Only Day has a case, so at Night or any other time type this call changes nothing,
            // and the messy variant is never shown from here.
            switch (CoreMachine.I.time.currentTime.type)
            {
                case TimeType.Day:
                    _normalCarrier.Show();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            _normalCarrier.Hide();
            _messyCarrier.Hide();
        }

        /// <summary>
        /// Interactability lives only on the messy variant; the normal variant has no pointer
        /// handling at all.
        /// </summary>
        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _messyCarrier.Interactable;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _messyCarrier.Interactable = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFinishedMiniGame(MiniGameID miniGameID)
        {
            // The mini-game ID is ignored, so every FinishedFixBroom broadcast clears the messy
            // variant, whatever ID it carries.
            _messyCarrier.gameObject.SetActive(false);
        }
    }

    public class MessyCarrier : MonoBehaviour, IShowable, IInitializable<Carrier>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;
        [SerializeField, Space(6f)] public InteractBubble _bubble;

        public Carrier _carrier;
        public bool _interactable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(Carrier carrier)
        {
            _carrier = carrier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Show()
        {
            _spriteRenderer.enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Hide()
        {
            _spriteRenderer.enabled = false;
        }

        public bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _interactable;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _interactable = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hovering does nothing while not interactable, whereas OnPointerExit has no guard, so
            // leaving always restores the normal sprite and hides the bubble.
            if (!_interactable)
            {
                return;
            }

            _spriteRenderer.sprite = _highlightSprite;
            _bubble.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerExit(PointerEventData eventData)
        {
            _spriteRenderer.sprite = _normalSprite;
            _bubble.Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void OnPointerClick(PointerEventData eventData)
        {
            // This is async void, so the event system does not wait for it and another click can
            // arrive while WorkAsync is still pending; a false result ends the handler without a
            // tween.
            if (!await _carrier.WorkAsync())
            {
                return;
            }

            // The ResetInteract broadcast hangs on the tween's kill callback, so it goes out when
            // that tween is killed rather than right away.
            MagicTween.CreateTween(this)
                .OnKill(() => { Messenger.Broadcast(GameEvent.ResetInteract); });
        }
    }

    public class NormalCarrier : MonoBehaviour, IShowable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Show()
        {
            gameObject.SetActive(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
