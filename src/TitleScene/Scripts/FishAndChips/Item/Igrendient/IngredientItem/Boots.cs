/*
 * A catchable item used in MackerelRice. Its description key is built from FishID as
 * FISH_Boots_DESC.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 장화
    /// </summary>
    public class Boots : FishItem
    {
        public override FishID FishID => FishID.Boots;

        public override string Description => $"FISH_{FishID}_DESC";
        public override string IconName => "Boots";
    }
}
