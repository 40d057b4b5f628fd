/*
 * The draggable towel: a pointer press on it registers it with CleanSunbed as the towel being
 * dragged. Pointer enter and exit show and hide its drag point marker, and SetActiveBubble toggles
 * an optional bubble particle effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    public partial class SunbedTowel : MonoBehaviour, IInitializable<CleanSunbed>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        public RectTransform _rectTransform;

        [SerializeField]
        public Image _image;

        [SerializeField]
        public GameObject _dragPoint;
        
        [SerializeField]
        public ParticleSystem _bubble;

        [Space]
        [SerializeField]
        public Sprite _normalSprite;

        [SerializeField]
        public Sprite _highlightSprite;
        
        public CleanSunbed _cleanTable;
        public int _id;

        public int ID
        {
            get => _id;
            set => _id = value;
        }

        public RectTransform RectTransform => _rectTransform;

        public void Init(CleanSunbed fixTV)
        {
            _cleanTable = fixTV;
        }

        public void SetActiveBubble(bool isActive)
        {
            // The bubble is optional, so a towel without one is left unchanged.
            if (_bubble == null)
            {
                return;
            }
            
            _bubble.gameObject.SetActive(isActive);
        }
        
        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.gameObject.SetActive(isActive);
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            // Sets the dragged towel that SunbedDust checks before joining the mopping list.
            _cleanTable.StartDrag(this);
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            // Shows the drag point only while the pointer is over the towel.
            SetActiveDragPoint(true);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            SetActiveDragPoint(false);
        }
    }
}
