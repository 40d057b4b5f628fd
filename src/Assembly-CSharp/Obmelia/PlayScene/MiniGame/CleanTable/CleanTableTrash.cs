/*
 * A single piece of trash. Init(CleanTable, int) must run before Init(TrashImageID), which asks
 * the table for the sprite. A pointer press registers this piece as the trash being dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    public partial class CleanTableTrash : MonoBehaviour, IInitializable<CleanTable, int>, IInitializable<TrashImageID>, IPointerDownHandler
    {
        [SerializeField]
        public RectTransform _rectTransform;
    
        [SerializeField]
        public Image _image;

        [SerializeField]
        public GameObject _dragPoint;
        
        public CleanTable _cleanTable;
        public int _id;

        public int ID
        {
            get => _id;
            set => _id = value;
        }
        
        public RectTransform RectTransform => _rectTransform;
        public Image Image => _image;

        public void Init(CleanTable cleanTable, int id)
        {
            _cleanTable = cleanTable;
            ID = id;
        }

        public void Init(TrashImageID trashImageID)
        {
            // This is null when the table has no sprite for the ID.
            Sprite sprite = _cleanTable.GetTrashSprite(trashImageID);
            
            Image.sprite = sprite;
            // Resizes the image rectangle to the sprite's pixel size.
            Image.SetNativeSize();
        }
        
        public void SetColor(Color color)
        {
            Image.color = color;
        }
        
        public void SetActiveDragPoint(bool isActive)
        {
            _dragPoint.gameObject.SetActive(isActive);
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            _cleanTable.StartDrag(this);
        }
    }
}
