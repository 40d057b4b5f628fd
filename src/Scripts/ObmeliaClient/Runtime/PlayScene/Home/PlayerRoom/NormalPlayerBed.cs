using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public class NormalPlayerBed : MonoBehaviour, IShowable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public SpriteRenderer _spriteRenderer;

        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        public bool _interactable;

        public const int BaseIncreaseVitalityByNap = 30;

        public bool Interactable { get => _interactable; set => _interactable = value; }
        public Sprite NormalSprite => _normalSprites.GetValueOrDefault(AppTime.CurrentTimeID);
        public Sprite HighlightSprite => _highlightSprites.GetValueOrDefault(AppTime.CurrentTimeID);
        public int IncreaseVitalityByNap => BaseIncreaseVitalityByNap;

        public void Show() => gameObject.SetActive(true);

        public void Hide() => gameObject.SetActive(false);

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable)
                _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_interactable)
                _spriteRenderer.sprite = NormalSprite;
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable == false)
                return;

            // at night the player sleeps until the next morning; earlier in the day a nap restores vitality
            var sleep = AppTime.CurrentTimeID >= TimeID.Night;
            if (await YesOrNoPopup.Ask(sleep ? "이제 잘까?" : "낮잠을 잘까?") == false)
                return;

            if (sleep)
                await TimeManager.Instance.Sleep();
            else
                CostManager.Instance.GainCost(CostID.Vitality, IncreaseVitalityByNap);
        }
    }
}
