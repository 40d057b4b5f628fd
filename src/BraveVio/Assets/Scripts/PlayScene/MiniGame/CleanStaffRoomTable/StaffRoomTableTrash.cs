/*
 * A draggable trash piece owned by a CleanStaffRoomTable. The owner first assigns its reference
 * and ID, then a sprite, and a pointer press hands this piece to the owner's StartDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanStaffRoomTable
{
    public partial class StaffRoomTableTrash : MonoBehaviour, IInitializable<CleanStaffRoomTable, int>, IInitializable<TrashImageID>, IPointerDownHandler
    {
        [SerializeField] public RectTransform _rectTransform;
        public RectTransform RectTransform => _rectTransform;
        [SerializeField] public Image _image;
        public Image Image => _image;
        /// <summary>
        /// Marker toggled on while this piece is held and off when it is reset or another piece is
        /// grabbed.
        /// </summary>
        [SerializeField] public GameObject _dragPoint;

        public CleanStaffRoomTable _cleanStaffRoomTable;
        public int _id;

        public int ID
        {
            get => _id;
            set => _id = value;
        }

        public void Init(CleanStaffRoomTable cleanStaffRoomTable, int id)
        {
            _cleanStaffRoomTable = cleanStaffRoomTable;
            _id = id;
        }

        /// <summary>
        /// Looks up the sprite through the owner, so the owner overload must run first. Setting
        /// _image.name renames the image's GameObject to the enum name.
        /// </summary>
        public void Init(TrashImageID trashImageID)
        {
            _image.sprite = _cleanStaffRoomTable.GetTrashSprite(trashImageID);
            _image.name = trashImageID.ToString();
        }

        public void SetColor(Color color)
        {
            _image.color = color;
        }

        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.SetActive(isActive);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _cleanStaffRoomTable.StartDrag(this);
        }
    }
}
