/*
 * A draggable trash piece owned by a CleanWarehouse. The owner sets its reference and ID, then a
 * sprite, and a pointer press passes this piece to the owner's StartDrag. That call tweens this
 * piece's image and toggles its drag point.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanWarehouse
{
    public partial class WarehouseTrash : MonoBehaviour, IInitializable<CleanWarehouse, int>, IInitializable<TrashImageID>, IPointerDownHandler
    {
        [SerializeField] public RectTransform _rectTransform;
        public RectTransform RectTransform => _rectTransform;
        [SerializeField] public Image _image;
        public Image Image => _image;
        [SerializeField] public GameObject _dragPoint;

        public CleanWarehouse _cleanWarehouse;
        public int _id;

        public int ID
        {
            get => _id;
            set => _id = value;
        }

        public void Init(CleanWarehouse cleanWarehouse, int id)
        {
            _cleanWarehouse = cleanWarehouse;
            _id = id;
        }

        /// <summary>
        /// Gets the sprite from the owner, so the owner overload must run first. Setting
        /// _image.name renames the image's GameObject to the enum name.
        /// </summary>
        public void Init(TrashImageID trashImageID)
        {
            _image.sprite = _cleanWarehouse.GetTrashSprite(trashImageID);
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
            _cleanWarehouse.StartDrag(this);
        }
    }
}
