using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class InventoryPopup : ClosableUI, IInitializable<Inventory>, IInitializable<ItemID>
    {
        [SerializeField]
        public CanvasGroup _canvasGroup;

        [Space]
        [SerializeField]
        public RectTransform _contentTransform;
        [SerializeField]
        public UnityEngine.UI.Text _nameText;
        [SerializeField]
        public UnityEngine.UI.Image _iconImage;
        [SerializeField]
        public UnityEngine.UI.Text _descriptionText;
        [SerializeField]
        public UnityEngine.UI.Button _useButton;
        [SerializeField]
        public UnityEngine.UI.Text _useButtonText;

        [Space]
        [SerializeField]
        public Vector2 _offset;

        public Inventory _inventory;

        public void Init(Inventory inventory)
        {
        }
        
        public void Init(ItemID itemID)
        {
        }
        
        public override void OnCloseRequest()
        {
        }
        
        public InventoryPopup()
        {
        }
    }
}
