/*
 * Models a pool tube dummy with a normal variant and a messy variant. The messy variant picks its
 * sprites per time of day from two serialized dictionaries keyed by time values. TubeDummy owns
 * both, decides visibility from the time type, forwards Interactable to the messy one, and
 * deactivates the messy GameObject on a FinishedFillAirIntoTube broadcast, which turns NeedFillAir
 * false. When clicked, the messy variant calls back into the TubeDummy it receives from
 * Init(TubeDummy).
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Pool
{
    public class MessyTubeDummy : MonoBehaviour, IShowable, IInitializable<TubeDummy>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        [SerializeField, Space(6f)] public InteractBubble _bubble;

        public TubeDummy _tubeDummy;

        public bool _interactable;

        public Sprite NormalSprite
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var currentTime = CoreMachine.I.time.currentTime;
                // Matches keys by time type only, ignoring the rest of the time value. Any runs
                // first so First never throws; with no matching key the result is null. If two
                // keys share the current type, for example two Day entries, the one enumerated
                // first wins.
                return _normalSprites.Keys.Any(time => time.type == currentTime.type)
                    ? _normalSprites[_normalSprites.Keys.First(timeID => timeID.type == currentTime.type)]
                    : null;
            }
        }

        public Sprite HighlightSprite
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var currentTime = CoreMachine.I.time.currentTime;
                // Uses the same type-only lookup as NormalSprite, but over the highlight
                // dictionary.
                return _highlightSprites.Keys.Any(time => time.type == currentTime.type)
                    ? _highlightSprites[_highlightSprites.Keys.First(timeID => timeID.type == currentTime.type)]
                    : null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(TubeDummy tubeDummy)
        {
            _tubeDummy = tubeDummy;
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
            if (!_interactable)
            {
                return;
            }

            var currentTime = CoreMachine.I.time.currentTime;
            // Looks up the exact current time value as a key, not just its type as HighlightSprite
            // does. With no such entry the handler returns before touching the sprite or the
            // bubble.
            if (!_highlightSprites.TryGetValue(currentTime, out var sprite))
            {
                return;
            }

            _spriteRenderer.sprite = sprite;
            _bubble.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerExit(PointerEventData eventData)
        {
            var currentTime = CoreMachine.I.time.currentTime;
            // Uses the same exact-key lookup; when the current time value has no entry, the sprite
            // and the bubble are left as they are.
            if (!_normalSprites.TryGetValue(currentTime, out var sprite))
            {
                return;
            }

            _spriteRenderer.sprite = sprite;
            _bubble.Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void OnPointerClick(PointerEventData eventData)
        {
            // This is async void and is not awaited by the event system, so clicks can overlap
            // while WorkAsync is pending; a false result skips the tween.
            if (!await _tubeDummy.WorkAsync())
            {
                return;
            }

            // ResetInteract is broadcast only when this tween is killed.
            MagicTween.CreateTween(this)
                .OnKill(() => { Messenger.Broadcast(GameEvent.ResetInteract); });
        }
    }

    public class NormalTubeDummy : MonoBehaviour, IShowable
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

    public class TubeDummy : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalTubeDummy _normalTubeDummy;
        [SerializeField] public MessyTubeDummy _messyTubeDummy;

        /// <summary>
        /// Reads the messy child's GameObject active flag; its Hide only disables the renderer, so
        /// only OnFinishedMiniGame turns this false.
        /// </summary>
        public bool NeedFillAir => _messyTubeDummy.gameObject.activeSelf;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // Morning and Night hide both variants, and Day shows only the normal one; any other
            // time type matches no case and changes nothing.
            switch (CoreMachine.I.time.currentTime.type)
            {
                case TimeType.Morning:
                case TimeType.Night:
                    _normalTubeDummy.Hide();
                    _messyTubeDummy.Hide();
                    break;

                case TimeType.Day:
                    _normalTubeDummy.Show();
                    _messyTubeDummy.Hide();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeObserver()
        {
            // A FinishedFillAirIntoTube broadcast reaches this TubeDummy only after this
            // registration.
            Messenger<MiniGameID>.AddListener(GameEvent<MiniGameID>.FinishedFillAirIntoTube, OnFinishedMiniGame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            // Only Day shows the normal variant; at Morning, Night or any other type this call
            // does nothing, and the messy variant is never shown from here.
            switch (CoreMachine.I.time.currentTime.type)
            {
                case TimeType.Day:
                    _normalTubeDummy.Show();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            _normalTubeDummy.Hide();
            _messyTubeDummy.Hide();
        }

        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _messyTubeDummy.Interactable;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _messyTubeDummy.Interactable = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFinishedMiniGame(MiniGameID miniGameID)
        {
            // The ID is ignored, so every FinishedFillAirIntoTube broadcast deactivates the messy
            // variant.
            _messyTubeDummy.gameObject.SetActive(false);
        }
    }
}
