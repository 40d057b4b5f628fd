/*
 * Acts as an end endpoint of the elevator wiring minigame, reporting pointer hover to FixElevator
 * so it can aim the current drag. Entering makes this the target end line; exiting passes null,
 * which FixElevator treats as cancelling the drag.
 */
using Obmelia.PlayScene.Connector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FixElevator
{
    public class ElevatorEndLine : MonoBehaviour, IInitializable<FixElevator, int>, IInitializable<LineColor>,
                                   IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public Transform _attachPoint;
        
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
        
        public Transform AttachPoint => _attachPoint;

        public void Init(FixElevator fixElevator, int id)
        {
            _fixElevator = fixElevator;
            ID           = id;
        }
        
        public void Init(LineColor color) { }
        
        /// <summary>
        /// Connected shows the color's stretch sprite and disconnected its base sprite, both looked
        /// up in FixElevator by Color.
        /// </summary>
        public void SetConnect(bool isConnected)
        {
            _image.sprite = isConnected ? _fixElevator.GetStretchSprite(Color) 
                                        : _fixElevator.GetBaseSprite(Color); 
        }

        /// <summary>
        /// FixElevator turns the attach point on only while this end line is the hovered target,
        /// and off when the target changes.
        /// </summary>
        public void SetActiveAttatchPoint(bool isActive)
        {
            _attachPoint.gameObject.SetActive(isActive);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _fixElevator.SetEndLine(this);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            // In FixElevator.SetEndLine, null collapses the dragging line's stretch height to zero
            // and drops the drag, so a connection has to be made while the pointer is still over
            // this end line.
            _fixElevator.SetEndLine(null);
        }

        #endregion
    }
}
