/*
 * A pressable valve in the hotel burner minigame. Hover swaps between the normal and highlight
 * sprites, and a pointer press forwards to the owning TurnOffHotelBurner's TurnOffValve. Init must
 * set the owner before any press. The owner switches this valve on or off through SetInteractable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.TurnOffHotelBurner
{
    /// <summary>
    /// 미니 게임_호텔 버너 끄기_콕 부분
    /// </summary>
    public class HotelBurnerValve : MonoBehaviour, IInitializable<TurnOffHotelBurner>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public Sprite _normalImage;
        [SerializeField] public Sprite _highlightImage;
        [SerializeField] public GameObject _interactPoint;

        public TurnOffHotelBurner _turnOffHotelBurner;

        /// <summary>
        /// GetComponent runs on every access; the reference is not cached.
        /// </summary>
        public RectTransform RectTransform { get => GetComponent<RectTransform>(); }

        public void Init(TurnOffHotelBurner turnOffHotelBurner) {
            _turnOffHotelBurner = turnOffHotelBurner;
        }

        /// <summary>
        /// Turning it off hides the image and the interact point and restores the normal sprite, so
        /// no highlight is left showing when it is turned back on.
        /// </summary>
        public void SetInteractable(bool interactable) {
            _image.enabled = interactable;
            _interactPoint.SetActive(interactable);

            if (interactable == false) {
                _image.sprite = _normalImage;
            }
        }

        public void OnPointerDown(PointerEventData eventData) {
            // The press is not checked against interactability here; it goes straight to the
            // owner.
            _turnOffHotelBurner.TurnOffValve();
        }

        public void OnPointerEnter(PointerEventData eventData) {
            _image.sprite = _highlightImage;
        }

        public void OnPointerExit(PointerEventData eventData) {
            _image.sprite = _normalImage;
        }
    }
}
