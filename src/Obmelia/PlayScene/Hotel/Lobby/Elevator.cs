/*
 * Models the lobby elevator as a working variant that switches to the street scene and a broken
 * variant handled like the other repairable spots. Elevator owns both children, keeps its own
 * interactable flag, and pushes any assigned value down to both of them. Init(Hotel) hands the
 * hotel to the working variant, which needs it before a click. The broken variant calls back into
 * the Elevator it gets from Init(Elevator). A FinishedElevatorAdjustment broadcast deactivates the
 * broken variant's GameObject, which is the only thing that turns NeedFix false.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public class BrokenElevator : MonoBehaviour, IShowable, IInitializable<Elevator>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;
        [SerializeField, Space(6f)] public InteractBubble _bubble;

        public Elevator _elevator;

        public bool _interactable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(Elevator elevator)
        {
            _elevator = elevator;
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
            // Without this guard the highlight sprite and bubble would show even while the
            // elevator is locked.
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
            // This is async void and is not awaited by the event system, so repeated clicks can
            // overlap while WorkAsync is pending; a false result skips the tween.
            if (!await _elevator.WorkAsync())
            {
                return;
            }

            // ResetInteract is broadcast from the tween's kill callback, so it waits until that
            // tween is killed.
            MagicTween.CreateTween(this)
                .OnKill(() => { Messenger.Broadcast(GameEvent.ResetInteract); });
        }
    }

    public class Elevator : SpotObject, IInitializable, IInitializable<Hotel>, ISubscriber
    {
        [SerializeField] public NormalElevator _normalElevator;
        [SerializeField] public BrokenElevator _brokenElevator;

        public bool _interactable;

        /// <summary>
        /// Show and Hide only toggle the broken variant's renderer, so they never change this flag;
        /// only the GameObject deactivation in OnFinishedMiniGame does.
        /// </summary>
        public bool NeedFix => _brokenElevator.gameObject.activeSelf;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeObserver()
        {
            // A FinishedElevatorAdjustment broadcast reaches this Elevator only after this
            // registration.
            Messenger<MiniGameID>.AddListener(GameEvent<MiniGameID>.FinishedElevatorAdjustment, OnFinishedMiniGame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // This assigns the field directly rather than through the Interactable setter, so the
            // children's own flags keep whatever values they held.
            _interactable = true;
            _normalElevator.Show();
            _brokenElevator.Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(Hotel hotel)
        {
            // A working click needs this overload as well, since it supplies the hotel the working
            // variant uses to change scene; the parameterless Init only sets visibility.
            _interactable = true;
            _normalElevator.Init(hotel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            // Unlike the time-gated lobby spots, this shows the working variant at every time type
            // and always hides the broken one.
            _normalElevator.Show();
            _brokenElevator.Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            _normalElevator.Hide();
            _brokenElevator.Hide();
        }

        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _interactable;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // One value fans out to three flags; for example, setting false stops both
                // children's hover highlight and also blocks the working variant's scene change.
                _interactable = value;
                _normalElevator.Interactable = value;
                _brokenElevator.Interactable = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFinishedMiniGame(MiniGameID miniGameID)
        {
            // The ID is ignored, so any FinishedElevatorAdjustment broadcast deactivates the
            // broken variant.
            _brokenElevator.gameObject.SetActive(false);
        }
    }

    public class NormalElevator : MonoBehaviour, IShowable, IInitializable<Hotel>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;

        public Hotel _hotel;

        /// <summary>
        /// This is a plain public field; Elevator's Interactable setter writes it, and both the
        /// hover highlight and the click read it.
        /// </summary>
        public bool Interactable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(Hotel hotel)
        {
            _hotel = hotel;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable)
            {
                return;
            }

            _spriteRenderer.sprite = _highlightSprite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerExit(PointerEventData eventData)
        {
            // There is no guard here, so leaving always restores the normal sprite, even if
            // Interactable changed while the pointer hovered.
            _spriteRenderer.sprite = _normalSprite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable)
            {
                return;
            }

            // This relies on Init(Hotel) having set _hotel. It passes MiniGameID.Undefined along
            // with the street scene, so no mini-game is named for the switch.
            _hotel.Scene(SceneID.Street, MiniGameID.Undefined);
        }
    }
}
