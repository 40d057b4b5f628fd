/*
 * A vitality fish item that overrides the silhouette so it matches its icon name, ClownFish.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 광대물고기
    /// </summary>
    public class ClownFish : VitalityFishItem
    {
        public override FishID FishID => FishID.ClownFish;
        public override string IconName => "ClownFish";
        public override string SilhouetteIconName => "ClownFish";
    }
}
