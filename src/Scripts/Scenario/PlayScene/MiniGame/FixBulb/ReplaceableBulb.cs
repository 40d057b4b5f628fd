/*
 * Lets a bulb piece become FixBulb's current drag target, either by pressing it or by hovering
 * over it while nothing else is held, and shows its drag point as a marker. Leaving the bulb
 * during a pointer drag clears the shared drag state through FixBulb.ResetDraggingBulb.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Obmelia.Sound;

namespace Obmelia.PlayScene.MiniGame.FixBulb
{
    
    public class ReplaceableBulb : MonoBehaviour, IInitializable<FixBulb, BulbID>, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public RectTransform _rectTransform = default;
        [SerializeField] public Image _image = default;
        
        [SerializeField] public GameObject _dragPoint;

        public FixBulb _fixBulb;
        public BulbID _bulbID;
        
        public RectTransform RectTransform => _rectTransform;
        public BulbID BulbID
        {
            get { return _bulbID; }
            set { _bulbID = value; }
        }

        public void Init(FixBulb cleanTable, BulbID bulbID)
        {
            _fixBulb = cleanTable;
            _bulbID = bulbID;
        }

        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.SetActive(isActive);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // 何かをドラッグ中であるなら
            if (_fixBulb.IsDragging)
                return;
            
            // Hover pickup is skipped while another bulb is held, so passing over a second bulb
            // does not swap it in.
            _fixBulb.StartDrag(this);
            SetActiveDragPoint(true);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            // Clears only when the pointer is dragging an object; a plain hover exit keeps the
            // bulb selected.
            if(eventData.pointerDrag != null)
                _fixBulb.ResetDraggingBulb();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Unlike hover, a press always takes over the drag even if another bulb is held, and
            // it also plays the grab sound.
            _fixBulb.StartDrag(this);
            SetActiveDragPoint(true);
            SoundLibrary.Instance.PostEvent(_fixBulb._grapAudioClip);
        }
    }
}
