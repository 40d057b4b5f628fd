/*
 * A draggable UI capsule that passes pointer input to its owning RefillCoffeeCapsule game. Pointer
 * down hands the capsule to StartDrag, and pointer up runs the owner's MiniGameLogic, which judges
 * the drop. Init must run before any pointer event, because both handlers and the sprite lookup
 * use the owner reference it sets.
 */
using Obmelia.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RefillCoffeeCapsule
{
    public class CoffeeCapsule : MonoBehaviour, IInitializable<RefillCoffeeCapsule, CapsuleID>, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        public RectTransform _rectTransform = default;
        [SerializeField]
        public Image _image = default;
        [SerializeField]
        public GameObject _dragPoint = default;

        public RefillCoffeeCapsule _refillCoffeeCapsule = default;
        public CapsuleID _cupsuleID = default;

        public RectTransform RectTransform => _rectTransform;

        #region Properties

        public CapsuleID CapsuleID
        {
            get => _cupsuleID;
            set => _cupsuleID = value;
        }

        #endregion Properties

        public void Init(RefillCoffeeCapsule cleanTable, CapsuleID capsuleID)
        {
            _refillCoffeeCapsule = cleanTable;
            _cupsuleID = capsuleID;
            // The sprite comes from the owner's per-ID table. An ID missing there leaves the image
            // with a null sprite and logs a warning.
            _image.sprite = _refillCoffeeCapsule.GetCapsuleSprite(_cupsuleID);
        }

        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.SetActive(isActive);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _refillCoffeeCapsule.StartDrag(this);
        }

        /// <summary>
        /// Fires whether or not the capsule landed on a target. MiniGameLogic then either records a
        /// refill or snaps the capsule back.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData) => _refillCoffeeCapsule.MiniGameLogic();

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }
    }
}
