/*
 * Clickable kettle image in a WateringPot mini game: pressing it calls the pot's Damage, and
 * hovering swaps between the normal and highlight sprites. Init must run first to link the pot.
 * Once the pot's _isClear is set, all three pointer handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.WateringPot
{
    public partial class Kettle : MonoBehaviour, IInitializable<WateringPot>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {        
        [SerializeField]
        public Image _image;

        [SerializeField]
        public Sprite _normalImage;

        [SerializeField]
        public Sprite _highlightImage;

        [SerializeField]
        public GameObject _interactPoint;

        public WateringPot _wateringPot;

        public void Init(WateringPot wateringPot)
        {
            this._wateringPot = wateringPot;
            this._image.sprite = this._normalImage;
            this.SetInteractable(true);
        }

        /// <summary>
        /// raycastTarget decides whether this Image receives pointer events at all, so false
        /// silences every handler below.
        /// </summary>
        public void SetInteractable(bool interactable)
        {
            this._image.raycastTarget = interactable;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (this._wateringPot._isClear == true)
            {
                return;
            }

            this._wateringPot.Damage();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (this._wateringPot._isClear == true)
            {
                return;
            }

            this._image.sprite = this._highlightImage;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (this._wateringPot._isClear == true)
            {
                return;
            }

            this._image.sprite = this._normalImage;
        }
    }
}
