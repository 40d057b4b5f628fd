namespace Obmelia.PlayScene.Mission.HeroineNeedItemMission
{
    // The count a mission waits for, what the player has of it, and the reward for bringing it
    public partial struct NeedItemData
    {
        public int NeedCount { get => Amount; set => Amount = value; }
        public int ItemCache;
        public ItemID RewardItemID;
        public int RewardItemCount;

        // a request is there once made (it is a value, never null)
        public static bool operator ==(NeedItemData data, NeedItemData? other) => other.HasValue && data.Equals(other.Value);
        public static bool operator !=(NeedItemData data, NeedItemData? other) => !(data == other);
        public override bool Equals(object obj) => obj is NeedItemData other && ItemID == other.ItemID && Amount == other.Amount && Spot == other.Spot && Sector == other.Sector;
        public override int GetHashCode() => System.HashCode.Combine(ItemID, Amount, Spot, Sector);
    }
}
