/*
 * A clickable empty barrel in the water purifier game. Pointer down asks the owning
 * RefillWaterPurifier to remove the barrel and plays the owner's unset sound, while hover swaps in
 * a highlight sprite. Init must bind the owner before any click or sound call, since both read it.
 */
using Obmelia.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RefillWaterPurifier
{
    public class EmptyWaterBarrel : MonoBehaviour, IInitializable<RefillWaterPurifier>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        public Image _image = default;
        [SerializeField]
        public Sprite _normalImage = default;
        [SerializeField]
        public Sprite _highlightImage = default;

        public RefillWaterPurifier _refillWaterPurifier = default;

        public void Init(RefillWaterPurifier refillWaterPurifier)
        {
            _refillWaterPurifier = refillWaterPurifier;
        }

        /// <summary>
        /// Disabling also deactivates the whole GameObject, so the barrel disappears and stops
        /// receiving pointer events entirely, not just raycasts.
        /// </summary>
        public void SetInteractable(bool interactable)
        {
            _image.raycastTarget = interactable;
            gameObject.SetActive(interactable);
        }

        public void PlayUnsetSound()
        {
            AudioManager.Instance.PlaySE(_refillWaterPurifier._unsetAudioClip);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // UnsetEmptyBarrel clears the owner's flag, and the owner's change handler then hides
            // this barrel and shows the water barrel.
            _refillWaterPurifier.UnsetEmptyBarrel();
            AudioManager.Instance.PlaySE(_refillWaterPurifier._unsetAudioClip);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _image.overrideSprite = _highlightImage;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _image.overrideSprite = _normalImage;
        }
    }
}
