/*
 * Acts as a start endpoint of the elevator wiring minigame that the player presses to begin
 * dragging a line. FixElevator reads StretchBody and sets its height while an end line is hovered,
 * and toggles the drag point and sprite to show drag and connection state.
 */
using Obmelia.PlayScene.Connector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FixElevator
{
    public partial class ElevatorStartLine : MonoBehaviour, IInitializable<FixElevator, int>, IInitializable<LineColor>,
                                     IPointerDownHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public Image _stretchImage;
        [SerializeField] public RectTransform _stretchBody;
        [SerializeField] public GameObject _dragPoint;
        
        public FixElevator _fixElevator;
        public int         _id;
        public LineColor    _color;
        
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

        /// <summary>
        /// FixElevator.SetEndLine sets this body's height to the vertical gap to the hovered end's
        /// attach point, and resets it to zero when the hover ends.
        /// </summary>
        public RectTransform StretchBody => _stretchBody;

        public void Init(FixElevator fixElevator, int id)
        {
            _fixElevator = fixElevator;
            ID           = id;
        }
        
        public void Init(LineColor color) { }

        public void SetConnect(bool isConnected)
        {
            _image.sprite = isConnected ? _fixElevator.GetStretchSprite(Color)
                                        : _fixElevator.GetBaseSprite(Color); 
        }
        
        /// <summary>
        /// Hidden while this line is being dragged; ResetDraggingStartLine shows it again.
        /// </summary>
        public void SetActiveDragPoint(bool isActive) => _dragPoint.SetActive(isActive);

        public void OnPointerDown(PointerEventData eventData)
        {
            // No success check here: every press goes to StartDrag, which first removes any
            // connection this start line already had.
            _fixElevator.StartDrag(this);
        }
        #endregion
    }
}
