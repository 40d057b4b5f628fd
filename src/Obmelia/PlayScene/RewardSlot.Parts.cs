using UnityEngine;

namespace Obmelia.PlayScene
{
    // A reward: an item (gold counts as the gold cost), favour, or a picture with a text
    public partial struct RewardSlotData
    {
        public ItemID ID;
        public int Count;
        public bool IsFavor;
        public string AmountText;

        /// <summary>
        /// Amount is parsed from the text. A non-number such as "x3" gives 0, but the text is still
        /// shown as given.
        /// </summary>
        public RewardSlotData(Sprite sprite, string amountText)
        {
            Sprite = sprite;
            Amount = int.TryParse(amountText, out var amount) ? amount : 0;
            AmountText = amountText;
            // Only a sprite named GoldImage makes this reward grantable. Any other picture is for
            // display only.
            ID = sprite != null && sprite.name == "GoldImage" ? ItemID.Gold : ItemID.None; // the clear card's gold picture is gold
            Count = 0;
            IsFavor = false;
        }

        public RewardSlotData(ItemID id, int count)
        {
            // An id without item data leaves the slot without a sprite.
            Sprite = DataManager.ItemData.TryGetValue(id, out var item) ? item.Sprite : null;
            Amount = count;
            AmountText = null;
            ID = id;
            Count = count;
            IsFavor = false;
        }

        /// <summary>
        /// AmountText wins when set. Otherwise Count is used, or Amount when Count is 0. For
        /// example, Count 0 and Amount 5 give "x5".
        /// </summary>
        public string Text => AmountText ?? $"x{(Count > 0 ? Count : Amount)}";

        // Gives the reward to the player; favour rewards are given by the mission to its heroine
        public void Grant()
        {
            // Favour rewards and empty ids grant nothing here.
            if (IsFavor || ID is ItemID.None or ItemID.NONE) return;
            // The same count the slot shows.
            int count = Count > 0 ? Count : Amount;
            if (ID == ItemID.Gold) CostManager.Instance?.GainCost(CostID.Gold, count);
            else if (ItemManager.Instance != null) ItemManager.Instance.IncreaseIHave(ID, count);
            else
            {
                // Without an ItemManager, the stored item record is changed and written back
                // directly.
                var item = DataRepositoryManager.Instance.GetItemData(ID);
                item.IHave += count;
                DataRepositoryManager.Instance.UpdateItemData(item);
            }
        }
    }

    public partial class RewardSlot
    {
        public RewardSlotData Data { get; private set; }

        public void SetReward(RewardSlotData data)
        {
            Data = data;
            if (_image != null) _image.sprite = data.Sprite;
            if (_amountText != null) _amountText.text = data.Text;
        }

        public void SetReward(MissionReward reward) => SetReward(reward.Data);
    }
}
