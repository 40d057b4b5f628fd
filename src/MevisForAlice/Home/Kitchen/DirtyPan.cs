/*
 * Presents the pan in its dirty state as a clickable sprite whose look follows the time of day.
 * Hovering swaps to a highlight sprite and shows the interact bubble, and clicking starts the pan
 * mini-game through the global fade. Pan must call Init before Show, because Show reads the pan's
 * IsUsing. Pan also sets Interactable directly, and each assignment resets the sprite to its
 * normal look and hides the bubble.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class DirtyPan : MonoBehaviour, IShowable, IInitializable<Pan>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites = new();
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites = new();

        [SerializeField] public Sprite _normalDarkSprite;
        [SerializeField] public Sprite _highlightDarkSprite;

        [SerializeField] [Space] public InteractBubble _bubble;

        public Pan _pan;
        public bool _interactable;
        
        /// <summary>
        /// A Sprite converts to bool as non-null, so this is true when the first entry in the
        /// dictionary's enumeration with a key at or before the current time has a sprite. With no
        /// such entry, the default pair gives null and so false, which selects the dark sprites
        /// below.
        /// </summary>
        public bool IsLightOn => _normalSprites.FirstOrDefault(x => x.Key <= TimeManager.GlobalCurrentTime).Value;
        public Sprite NormalSprite => IsLightOn ? _normalSprites.FirstOrDefault(x => x.Key <= TimeManager.GlobalCurrentTime).Value : _normalDarkSprite;
        public Sprite HighlightSprite => IsLightOn ? _highlightSprites.FirstOrDefault(x => x.Key <= TimeManager.GlobalCurrentTime).Value : _highlightDarkSprite;

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                _spriteRenderer.sprite = NormalSprite;
                _bubble.Hide();
            }
        }


        public void Init(Pan pan)
        {
            _pan = pan;
        }

        public void Show()
        {
            Interactable = _pan.IsUsing == false;
        }

        public void Hide()
        {
            Interactable = false;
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

            // Interactable is dropped while the mini-game runs, which blocks repeat clicks, and it
            // is restored once the awaited sequence returns.
            Interactable = false;

            var started = await GlobalFadeManager.Instance.StartSequence(() => MiniGameUtility.StartGame(MiniGameID.MINI_PAN, _pan));
            Assert.IsTrue(started);

            Interactable = true;
        }
    }
}
