/*
 * The draggable towel for the basin game. Pressing it forwards to CleanBasin.StartDrag. Hovering
 * swaps between the normal and highlight sprites only while nothing is being dragged.
 * SetActiveBubble and SetActiveDragPoint are the switches CleanBasin uses for the bubble effect
 * and the drag hint.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBasin
{
    public partial class Towel : MonoBehaviour, IInitializable<CleanBasin>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public RectTransform _rectTransform;
        [SerializeField] public Image _image;
        [SerializeField] public GameObject _dragPoint;
        [SerializeField] public ParticleSystem _bubble;

        [Space(20)]
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;

        public CleanBasin _cleanTable;

        public int _ID;

        public int ID { get => _ID; set => _ID = value; }
        public RectTransform RectTransform => _rectTransform;

        /// <summary>
        /// Must run before any pointer event, because every handler here dereferences _cleanTable.
        /// </summary>
        public void Init(CleanBasin fixTV)
        {
            _cleanTable = fixTV;
        }

        public void SetActiveBubble(bool isActive)
        {
            // The effect is stopped first so that a Play call restarts it; passing false only
            // stops it.
            if (_bubble.isPlaying)
            {
                _bubble.Stop();
            }

            if (isActive)
            {
                _bubble.Play();
            }
        }

        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.SetActive(isActive);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // GetComponent<Towel>() returns the first Towel component on this object.
            _cleanTable.StartDrag(GetComponent<Towel>());
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // During a drag the sprite is left as it is, so the hover highlight cannot flicker
            // while mopping.
            if (_cleanTable._draggingTowel != null) return;

            _image.sprite = _highlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_cleanTable._draggingTowel != null) return;

            _image.sprite = _normalSprite;
        }
    }
}
