/*
 * A bean refill button that passes a press to its owning RefillBean through PushButton and shows a
 * highlight sprite on hover. Unlike the water barrels, disabling it keeps the GameObject active;
 * it only stops raycasts and hides the separate interaction marker.
 */
using Obmelia.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RefillBean
{
    public partial class BeanRefillButton : MonoBehaviour, IInitializable<RefillBean>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        public Image _image = default;
        [SerializeField]
        public Sprite _normalImage = default;
        [SerializeField]
        public Sprite _highlightImage = default;
        [SerializeField]
        public GameObject _interactPoint = default;

        public RefillBean _refillBean = default;

        public void Init(RefillBean refillBean)
        {
            _refillBean = refillBean;
        }

        public void SetInteractable(bool isTurnOn)
        {
            _image.raycastTarget = isTurnOn;
            _interactPoint.SetActive(isTurnOn);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _refillBean.PushButton();
            // Pressing drops the hover highlight back to the normal sprite right after the push.
            _image.overrideSprite = _normalImage;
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
