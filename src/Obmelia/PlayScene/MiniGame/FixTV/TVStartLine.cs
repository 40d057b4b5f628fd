/*
 * Acts as a draggable start endpoint in the TV wiring minigame. FixTV initializes it with an ID. A
 * pointer press asks FixTV to start a drag from this line and shows the color's stretch sprite on
 * FixTV's attached-line icon.
 */
using Obmelia.PlayScene.Connector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FixTV
{
    public partial class TVStartLine : MonoBehaviour, IInitializable<FixTV, int>, IInitializable<LineColor>, IPointerDownHandler
    {
        [SerializeField] public Image        _image;
        [SerializeField] public Image        _stretchImage;
        [SerializeField] public RectTransform _stretchBody;
        [SerializeField] public GameObject   _dragPoint;
        
        public FixTV    _fixTV;
        public int       _id;
        public LineColor  _color;
        
        #region Public 메서드

        public int ID
        {
            get => _id;
            set => _id = value;
        }
        
        public LineColor Color
        {
            get => _color;
            set => _color = value;
        }
        
        public RectTransform StretchBody => _stretchBody;
        
        public void Init(FixTV fixTV, int id)
        {
            _fixTV = fixTV;
            ID     = id;
        }

        public void Init(LineColor color) { }
        
        /// <summary>
        /// While connected the base image is hidden entirely; on disconnect it is shown again with
        /// the base sprite FixTV holds for this line's Color.
        /// </summary>
        public void SetConnect(bool isConnected)
        {
            if (isConnected)
            {
                _image.enabled = false;
            }
            else
            {
                _image.enabled = true;
                _image.sprite  = _fixTV.GetBaseSprite(Color);
            }
        }

        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.SetActive(isActive);
        }
        

        public void OnPointerDown(PointerEventData eventData)
        {
            // Once FixTV reports success, presses are ignored, so a finished puzzle cannot be
            // rewired.
            if (!_fixTV.MiniGameSucceed)
            {
                _fixTV.StartDrag(this);
                // This runs after StartDrag, so the icon shows this line's color for the drag just
                // begun.
                _fixTV._attachLineIconImage.sprite = _fixTV.GetStretchSprite(Color);
            }
        }

        #endregion
    }
}
