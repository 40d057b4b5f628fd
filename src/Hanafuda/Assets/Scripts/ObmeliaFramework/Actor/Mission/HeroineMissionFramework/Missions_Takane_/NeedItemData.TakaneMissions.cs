namespace Obmelia.PlayScene.Mission.HeroineNeedItemMission
{
    public partial struct NeedItemData
    {
        // The heroine's pattern (pose) while she waits for this item
        public CharacterPatternID Pattern;

        // Every item so marked is needed (the others are alternatives)
        public bool IsRequireAll;

        public NeedItemData(ItemID itemID, CharacterPatternID pattern, int amount) : this(itemID, amount) => Pattern = pattern;
    }
}
