using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Item;

namespace Obmelia.PlayScene
{
    public class Inventory : ClosableUI, IInitializable, ISubscriber
    {
        [SerializeField]
        public CanvasGroup _inventoryCanvasGroup;
        [SerializeField]
        public UnityEngine.UI.Image _dimImage;
        [SerializeField]
        public UnityEngine.UI.Button _closeButton;

        [Space]
        [SerializeField]
        public UnityEngine.UI.Image _categoryIconImage;
        [SerializeField]
        public UnityEngine.UI.Text _categoryText;
        [SerializeField]
        public UnityEngine.UI.Button _prevCategoryButton;
        [SerializeField]
        public UnityEngine.UI.Button _nextCategoryButton;

        [Space]
        [SerializeField]
        public InventorySlotLine _slotLinePrefab;
        [SerializeField]
        public RectTransform _lineParent;
        [SerializeField]
        public Transform _linePoolParent;

        [Space]
        [SerializeField]
        public InventoryPopup _inventoryPopup;

        public readonly ObjectPool<InventorySlotLine> SlotLinePool = new();
        public readonly List<InventorySlotLine> ActiveSlotLines = new();
        public readonly Dictionary<InventoryCategory, List<ItemType>> CategoryItemTypes = new()
        {
            { InventoryCategory.OneShot, new List<ItemType>() { ItemType.Resource} },
            { InventoryCategory.Equipment, new List<ItemType>() { ItemType.Equipment } },
            { InventoryCategory.Etc, new List<ItemType>() { ItemType.Etc } }
        };

        public InventoryCategory _currentCategory;
        public List<ItemID> _inventoryItemIDs;
        public List<ItemID> _newGetItemIDs;

        public IReadOnlyList<ItemID> NewGetItemIDs => _newGetItemIDs;

        public Sequence _sequence;

        public InventorySlot _selectSlot;

        public void Init()
        {
        }
        
        public void SubscribeObserver()
        {
        }
        
        public override UniTask OpenUI()
        {
            return default;
        }
        
        public override UniTask CloseUI()
        {
            return default;
        }
        
        public void ChangeCategory(InventoryCategory category)
        {
        }
        
        public bool Refresh()
        {
            return default;
        }
        
        public bool Focus(int lineIndex)
        {
            return default;
        }
        
        public void ShowPopup(InventorySlot slot)
        {
        }
        
        public void HidePopup()
        {
        }
        
        public Inventory()
        {
        }
    }
}
