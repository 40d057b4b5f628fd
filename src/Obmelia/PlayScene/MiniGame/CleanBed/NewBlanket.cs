/*
 * Implements the draggable clean blanket. It swaps between its normal and highlight sprites on
 * hover and asks CleanBed to start a drag on pointer down; CleanBed then moves it and, on release
 * over the bed blanket, places it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBed
{
    public partial class NewBlanket : MonoBehaviour, IInitializable<CleanBed>, IPointerEnterHandler, IPointerExitHandler,
        IPointerDownHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public RectTransform _rectTransform;
        /// <summary>
        /// The drag point object is shown only while a drag is in progress, through
        /// SetActiveDragPoint.
        /// </summary>
        [SerializeField] public GameObject _dragPoint;

        [Space][SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;

        public CleanBed _cleanBed;

        public RectTransform RectTransform => _rectTransform;
        public Image Image => _image;
        
        public void Init(CleanBed cleanBed)
        {
            _cleanBed = cleanBed;
        }

        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.SetActive(isActive);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _image.sprite = _highlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // CleanBed's hover polling writes the same two sprites each frame while no drag is
            // active.
            _image.sprite = _normalSprite;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // CleanBed records the grab offset here, plays the sound and shows the bed blanket as
            // the drop target.
            _cleanBed.StartDrag(this);
        }
    }
}
