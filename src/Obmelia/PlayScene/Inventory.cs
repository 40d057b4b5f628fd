/*
 * Shows the items the player holds, split into three categories, as a column of pooled slot lines,
 * with a detail popup for the selected item. Init sets the static Instance, prepares the line pool
 * and the popup, and wires the close and category buttons. It must run before the observers from
 * SubscribeObserver fire, because it creates the lists they write to. On an item increase, the
 * item's ID is recorded as new and the badge lights; on an item change, OnItemChanged is raised
 * and the grid redraws if open. Every redraw goes through Refresh, which rebuilds all lines, and
 * slot clicks come back through ShowPopup.
 */
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>
        /// The number of keys here also sets how many steps the category buttons cycle through, so
        /// adding a category changes the wrap-around in Init.
        /// </summary>
        public readonly Dictionary<InventoryCategory, List<ItemType>> CategoryItemTypes = new()
        {
            { InventoryCategory.OneShot, new List<ItemType>() { ItemType.Resource, ItemType.Fish, ItemType.Cook, ItemType.IngredientItem} },
            { InventoryCategory.Equipment, new List<ItemType>() { ItemType.Equipment, ItemType.KeyItem } },
            { InventoryCategory.Etc, new List<ItemType>() { ItemType.Etc, ItemType.Normal, ItemType.QuestItem } }
        };

        public InventoryCategory _currentCategory;
        /// <summary>
        /// Holds the IDs shown by the last Refresh, in display order, so the next Refresh can
        /// report whether anything changed.
        /// </summary>
        public List<ItemID> _inventoryItemIDs;
        /// <summary>
        /// Items gained since the inventory was last closed; each ID appears at most once, and
        /// slots holding one of these IDs show a badge.
        /// </summary>
        public List<ItemID> _newGetItemIDs;

        public IReadOnlyList<ItemID> NewGetItemIDs => _newGetItemIDs;

        public Sequence _sequence;

        public InventorySlot _selectSlot;

        public static Inventory Instance { get; set; }
        public event System.Action<ItemID> OnItemChanged;
        /// <summary>
        /// Gives 0 for an ID that ItemManager does not know, instead of failing.
        /// </summary>
        public int GetItemCountByID(ItemID itemID) => ItemManager.Instance._concreteItems.TryGetValue(itemID, out var item) ? item.HaveCount : 0;

        public void Init()
        {
            Instance = this;
            _newGetItemIDs = new List<ItemID>();
            _inventoryItemIDs = new List<ItemID>();
            SlotLinePool.Init(_slotLinePrefab, _lineParent, _linePoolParent);
            _inventoryPopup.Init(this);
            _closeButton.onClick.AddListener(() => CloseUI().Forget());
            // Adding Count before subtracting keeps the value non-negative, since C# % keeps the
            // sign; with three categories, going back from 0 gives (0 + 3 - 1) % 3 = 2. The casts
            // treat the categories as the ints 0 to Count-1.
            _prevCategoryButton.onClick.AddListener(() => ChangeCategory((InventoryCategory)(((int)_currentCategory + CategoryItemTypes.Count - 1) % CategoryItemTypes.Count)));
            _nextCategoryButton.onClick.AddListener(() => ChangeCategory((InventoryCategory)(((int)_currentCategory + 1) % CategoryItemTypes.Count)));
        }
        
        // New items light the bottom button's badge until the inventory is opened
        public void SubscribeObserver()
        {
            ItemManager.Instance.OnItemIHaveIncrease.Subscribe(new Observer<ItemID> { _name = nameof(Inventory), _action = itemID =>
            {
                if (!_newGetItemIDs.Contains(itemID)) _newGetItemIDs.Add(itemID);
                SetBadge(true);
            } });
            ItemManager.Instance.OnItemIHaveChange.Subscribe(new Observer<ItemID> { _name = nameof(Inventory), _action = itemID =>
            {
                OnItemChanged?.Invoke(itemID);
                // A closed inventory skips the redraw; OpenUI rebuilds it anyway through
                // ChangeCategory.
                if (IsOpened) Refresh();
            } });
        }
        
        /// <summary>
        /// Does nothing while the common UI or its bottom bar does not exist yet, so early item
        /// events cannot fail here.
        /// </summary>
        static void SetBadge(bool isActive)
        {
            var common = CommonUIManager.Instance;
            if (common != null && common._bottomButtonUI != null) common.SetActiveInventoryBadge(isActive);
        }

        public override UniTask OpenUI()
        {
            gameObject.SetActive(true);
            _inventoryCanvasGroup.alpha = 1f;
            _inventoryCanvasGroup.blocksRaycasts = true;
            // Reusing ChangeCategory redraws the last viewed category and also hides any popup
            // left from before.
            ChangeCategory(_currentCategory);
            SetBadge(false);
            return UniTask.CompletedTask;
        }
        
        public override UniTask CloseUI()
        {
            HidePopup();
            // Clearing here means the next opening shows badges only for items gained while the
            // inventory was closed.
            _newGetItemIDs.Clear();
            _inventoryCanvasGroup.blocksRaycasts = false;
            gameObject.SetActive(false);
            // the bottom bar, hidden when its button opened the inventory (BottomButtonUI.Init), comes back
            CommonUIManager.Instance.SetActiveBottomButton(true);
            return UniTask.CompletedTask;
        }

        public override void OnCloseRequest() => CloseUI().Forget();
        
        /// <summary>
        /// Any category change drops the current selection, since the selected slot may not exist
        /// in the new layout.
        /// </summary>
        public void ChangeCategory(InventoryCategory category)
        {
            _currentCategory = category;
            _categoryText.text = LocalizeManager.LocalizeText($"INVENTORY_{category}");
            _categoryIconImage.sprite = GD.GetIcon($"Inventory{category}");
            HidePopup();
            Refresh();
        }
        
        // Lays out the held items of the current category, SlotCount per line; true if the list changed
        public bool Refresh()
        {
            var types = CategoryItemTypes[_currentCategory];
            var items = ItemManager.Instance._concreteItems.Values
                .Where(item => item.HaveCount > 0 && !item._noShowInInventory && types.Contains(item.ItemType))
                .Select(item => item.ItemID).ToList();
            // SequenceEqual is order-sensitive, so the same items in a different order also count
            // as a change.
            var changed = !items.SequenceEqual(_inventoryItemIDs);
            _inventoryItemIDs = items;

            // All lines go back to the pool and the grid is rebuilt from scratch, so no line keeps
            // stale items.
            foreach (var line in ActiveSlotLines) SlotLinePool.Return(line);
            ActiveSlotLines.Clear();
            var perLine = _slotLinePrefab.SlotCount;
            // The i == 0 test forces at least one line, so an empty category still shows a row of
            // empty slots. With 5 slots per line and 12 items, i takes 0, 5 and 10, giving three
            // lines, the last holding 2 items and 3 empty slots.
            for (var i = 0; i == 0 || i < items.Count; i += perLine)
            {
                var line = SlotLinePool.Get(_slotLinePrefab, _lineParent);
                line.name = $"Line{ActiveSlotLines.Count + 1}";
                line.Init(this, items.Skip(i).Take(perLine).ToList());
                ActiveSlotLines.Add(line);
            }
            return changed;
        }
        
        /// <summary>
        /// Highlights one line and dims the others to half alpha; an out-of-range index returns
        /// false and leaves every alpha as it was.
        /// </summary>
        public bool Focus(int lineIndex)
        {
            if (lineIndex < 0 || lineIndex >= ActiveSlotLines.Count) return false;
            for (var i = 0; i < ActiveSlotLines.Count; i++)
                ActiveSlotLines[i].CanvasGroup.alpha = i == lineIndex ? 1f : 0.5f;
            return true;
        }
        
        public void ShowPopup(InventorySlot slot)
        {
            // Empty slots open nothing.
            if (slot.ItemID == ItemID.None) return;
            // Clearing the previous mark keeps at most one slot selected.
            _selectSlot?.Unselect();
            _selectSlot = slot;
            slot.Select();
            slot.SetBadge(false);
            // Looking at an item counts as seeing it, so its new-item mark and badge go away.
            _newGetItemIDs.Remove(slot.ItemID);
            _inventoryPopup.gameObject.SetActive(true);
            _inventoryPopup.Init(slot.ItemID);
        }
        
        public void HidePopup()
        {
            _selectSlot?.Unselect();
            _selectSlot = null;
            _inventoryPopup.gameObject.SetActive(false);
        }
        
        public Inventory()
        {
        }
    }
}
