/*
 * The second ClownFish variant. Its icon and silhouette both resolve to ClownFish2, without the
 * suffix.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 광대물고기2
    /// </summary>
    public class ClownFish2 : VitalityFishItem
    {
        public override FishID FishID => FishID.ClownFish2;
        public override string IconName => "ClownFish2";
        public override string SilhouetteIconName => "ClownFish2";
    }
}
