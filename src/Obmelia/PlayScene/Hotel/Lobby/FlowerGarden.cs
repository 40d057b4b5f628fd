/*
 * Models a lobby flower garden as a normal variant and a withered variant. The FlowerGarden picks
 * which is visible from the current time type and forwards Interactable to the withered one. The
 * withered variant sends clicks back through the FlowerGarden it receives in Init(FlowerGarden). A
 * FinishedBugControl broadcast deactivates the withered GameObject, which is what
 * NeedExterminationInsect reads. Show and Hide on the withered variant only toggle its renderer,
 * so they do not change that flag.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public class FlowerGarden : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalFlowerGarden _normalFlowerGarden;
        [SerializeField] public WitheredFlowerGarden _witheredFlowerGarden;

        /// <summary>
        /// Reads the withered child's GameObject active flag; Hide only disables its renderer and
        /// leaves this true, and only OnFinishedMiniGame makes it false.
        /// </summary>
        public bool NeedExterminationInsect => _witheredFlowerGarden.gameObject.activeSelf;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // Day shows the normal garden and hides the withered one, and Night hides both; any
            // other time type falls through with no change.
            switch (CoreMachine.I.time.currentTime.type)
            {
                case TimeType.Day:
                    _normalFlowerGarden.Show();
                    _witheredFlowerGarden.Hide();
                    break;

                case TimeType.Night:
                    _normalFlowerGarden.Hide();
                    _witheredFlowerGarden.Hide();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeObserver()
        {
            // A FinishedBugControl broadcast reaches this garden only after this registration.
            Messenger<MiniGameID>.AddListener(GameEvent<MiniGameID>.FinishedBugControl, OnFinishedMiniGame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            // Only Day is handled, so at any other time type nothing changes, and the withered
            // variant is never shown from here.
            switch (CoreMachine.I.time.currentTime.type)
            {
                case TimeType.Day:
                    _normalFlowerGarden.Show();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            _normalFlowerGarden.Hide();
            _witheredFlowerGarden.Hide();
        }

        /// <summary>
        /// Only the withered variant carries an interactable flag; the normal one handles no
        /// pointer events.
        /// </summary>
        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _witheredFlowerGarden.Interactable;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _witheredFlowerGarden.Interactable = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFinishedMiniGame(MiniGameID miniGameID)
        {
            // The mini-game ID is not checked, so any FinishedBugControl broadcast clears the
            // withered variant.
            _witheredFlowerGarden.gameObject.SetActive(false);
        }
    }

    public class NormalFlowerGarden : MonoBehaviour, IShowable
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

    public class WitheredFlowerGarden : MonoBehaviour, IShowable, IInitializable<FlowerGarden>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;
        [SerializeField, Space(6f)] public InteractBubble _bubble;

        public FlowerGarden _flowerGarden;

        public bool _interactable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(FlowerGarden flowerGarden)
        {
            _flowerGarden = flowerGarden;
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
            // The guard blocks only highlighting; OnPointerExit runs unguarded, so leaving always
            // resets the sprite and hides the bubble.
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
            // This is async void and is not awaited by the event system, so another click can come
            // in while WorkAsync is pending; a false result ends here without a tween.
            if (!await _flowerGarden.WorkAsync())
            {
                return;
            }

            // ResetInteract is sent from the tween's kill callback, so it goes out when that tween
            // is killed, not immediately.
            MagicTween.CreateTween(this)
                .OnKill(() => { Messenger.Broadcast(GameEvent.ResetInteract); });
        }
    }
}
