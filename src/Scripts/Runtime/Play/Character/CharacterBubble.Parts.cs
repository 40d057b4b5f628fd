using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    // The heroine's bubble: its current type, the event bubble slot (holds a HighlightType when a couple choice waits) and the pointer state
    public partial class CharacterBubble : IInitializable<CharacterID>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public GameObject EventBubble;
        public CharacterID _characterID;
        public CharacterBubbleType _type = CharacterBubbleType.Default;
        public bool _isMouseOver;

        public CharacterBubbleType Type => _type;
        public bool IsMouseOverlapsBubble => _isMouseOver;

        public void Init(CharacterID characterID)
        {
            _characterID = characterID;
            _type = CharacterBubbleType.Default;
            Init(_type);
        }

        // Shows the bubble of that type (Default hides it); false when it already shows that type
        public bool SetBubble(CharacterBubbleType type)
        {
            if (_type == type) return false;
            _type = type;
            Init(type);
            if (type == CharacterBubbleType.Default) Hide(); else Show();
            return true;
        }

        // The event bubble (over the main one) shows a story or a couple choice
        public CharacterBubbleType _eventType = CharacterBubbleType.Default;

        public void PlayEventBubble(CharacterBubbleType type)
        {
            _eventType = type;
            if (EventBubble != null) EventBubble.SetActive(type != CharacterBubbleType.Default);
        }

        public void HideEventBubble() => PlayEventBubble(CharacterBubbleType.Default);

        public void HighlightBubble()
        {
            if (_type != CharacterBubbleType.Default) Show();
        }

        public void OnPointerEnter(PointerEventData eventData) => _isMouseOver = true;
        public void OnPointerExit(PointerEventData eventData) => _isMouseOver = false;

        // a click on the bubble opens the heroine's menu
        public void OnPointerClick(PointerEventData eventData) => GetComponentInParent<Heroine>().OpenInteraction().Forget();
    }
}
