using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // How many of a gift item the player holds
    public class GiftStock
    {
        public int Count;
    }

    public partial class GiftUI
    {
        public GiftUI()
        {
            SlotLinePool = new ObjectPool<GiftSlotLine>();
            SlotLinePool.CreateObject = _ => Instantiate(_slotLinePrefab, _lineParent);
        }

        // every slot of the shown lines
        public GiftSlot[] _gotItemSlots => ActiveSlotLines.SelectMany(line => line.Slots).ToArray();

        public bool CanGift => CharacterManager.Instance == null ||
            PlayManager.PlayData.HeroineData.Characters.LookUp(_giftCharacter) is not { } data ||
            data.TodayGiftCount < CharacterManager.Instance.MaxDailyGiftCount;

        // The gift items of the item table and how many the player holds
        public static Dictionary<ItemID, GiftStock> GetGiftItems()
        {
            var result = new Dictionary<ItemID, GiftStock>();
            var items = ItemManager.Instance;
            foreach (var pair in DataRepositoryManager.Instance.GetItemDatas())
                if (items != null && items._concreteItems.ContainsKey(pair.Key) && items.IsGiftItem(pair.Key))
                    result[pair.Key] = new GiftStock { Count = pair.Value.IHave };
            return result;
        }

        // After a gift: count it for today, tell the favour listeners and close the window
        public async UniTask AfterGift()
        {
            if (CharacterManager.Instance != null)
            {
                CharacterManager.Instance.IncreaseTodayGiftCount(_giftCharacter);
                CharacterManager.Instance.IncreaseFavor(_giftCharacter, 0);
            }
            await CloseUI();
        }
    }

    public partial class GiftInfo
    {
        public ItemID _itemID;

        // Shows the item's texts and the favour it would give; the gift button works only while today's gifts are not used up
        // and the bag holds the item (the gift consumes it)
        public void RefreshText(ItemID itemID)
        {
            _itemID = itemID;
            var info = BattleScene.ItemInfoList.Instance.GetData(itemID);
            _itemNameText.text = info._itemLocalTable._name;
            _itemDescriptionText.text = info._itemLocalTable._description;
            _giftButton.Interactable = _giftUI != null && _giftUI.CanGift && DataRepositoryManager.Instance.GetItemData(itemID).IHave > 0;
        }

        public void FocusLine(GiftSlotLine line)
        {
            if (line != null && line.CanvasGroup != null) line.CanvasGroup.alpha = 1f;
        }
    }

    public partial class GiftSlotLine
    {
        public GiftSlot[] Slots => _slots;

        // Shows only the slots of items the player still holds
        public void Refresh()
        {
            var stock = GiftUI.GetGiftItems();
            foreach (var slot in _slots)
            {
                slot.Line = this;
                var count = stock.TryGetValue(slot.ItemID, out var s) ? s.Count : 0;
                slot.gameObject.SetActive(count > 0);
                if (slot._amountText != null) slot._amountText.text = count.ToString();
            }
        }

        public void SelectSlot(GiftSlot slot)
        {
            foreach (var other in _slots) other.Unselect();
            slot.Select();
        }

        public void ClearSelect(GiftSlot slot) => slot.Unselect();
    }

    public partial class GiftSlot
    {
        public GiftSlotLine _line;

        public GiftSlotLine Line
        {
            get => _line != null ? _line : _line = GetComponentInParent<GiftSlotLine>();
            set => _line = value;
        }

        public ItemID GiftItemID => ItemID;

        public void StopCoroutines() => StopAllCoroutines();
    }
}
