/*
 * A draggable suitcase that holds its owner, ID and size. A press starts a drag in CleanCarrier.
 * 2D trigger contacts with SuitcaseSlot components are reported to CleanCarrier, which marks those
 * slots attachable or not. SetActiveRigidBody lets Refresh switch its physics off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanCarrier
{
    public partial class Suitcase : MonoBehaviour, IInitializable<CleanCarrier, SuitcaseID, int>, IPointerDownHandler
    {
        [SerializeField] public RectTransform _rectTransform;
        [SerializeField] public GameObject _dragPoint;
        [SerializeField] public Rigidbody2D _rigidbody2D;

        public CleanCarrier _cleanCarrier;
        public SuitcaseID _id;
        public int _size;

        public RectTransform RectTransform => _rectTransform;
        public SuitcaseID ID { get => _id; set => _id = value; }
        public int Size { get => _size; set => _size = value;  }
        /// <summary>
        /// Must run before any press or trigger event, because those handlers call into
        /// _cleanCarrier.
        /// </summary>
        public void Init(CleanCarrier cleanTable, SuitcaseID id, int size) 
        {
            _cleanCarrier = cleanTable;
            ID = id;
            Size = size;
        }

        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.SetActive(isActive);
        }

        public void SetActiveRigidBody(bool isActive)
        {
            // With simulated set to false, the body and its attached colliders take no part in the
            // physics simulation.
            _rigidbody2D.simulated = isActive;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _cleanCarrier.StartDrag(this);
        }

        public void OnTriggerEnter2D(Collider2D col)
        {
            // Colliders without a SuitcaseSlot component are ignored.
            if(col.TryGetComponent(out SuitcaseSlot collidedSlot))
            {
                _cleanCarrier.AddAttachableSlot(collidedSlot);
                // 슬롯색 변경
            }
        }

        public void OnTriggerExit2D(Collider2D col)
        {
            if (col.TryGetComponent(out SuitcaseSlot collidedSlot))
            {
                _cleanCarrier.RemoveAttachableSlot(collidedSlot);
                // 슬롯색 변경
            }
        }
    }
}
