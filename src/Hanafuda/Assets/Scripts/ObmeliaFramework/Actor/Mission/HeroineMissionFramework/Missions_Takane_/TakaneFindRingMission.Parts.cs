using Obmelia.PlayScene.Mission.HeroineNeedItemMission;

namespace Obmelia.PlayScene.Mission.HeroineShiningObjectMission
{
    public partial class TakaneFindRingMission
    {
        // What the player can hold to inspect a sparkle; the index is its reach in sectors (the ring itself needs no search)
        public override void InitDifficulty()
        {
            base.InitDifficulty();
            NeedItems.Clear();
            NeedItems.Add(new NeedItemData(ItemID.CoupleRing, 1));
            NeedItems.Add(new NeedItemData(ItemID.Detector, 1));
        }
    }
}
