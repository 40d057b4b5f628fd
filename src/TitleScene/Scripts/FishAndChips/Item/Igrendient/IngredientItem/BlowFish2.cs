/*
 * The second BlowFish variant. Its icon and silhouette both resolve to BlowFish2 instead of the
 * suffixed default.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 복어2
    /// </summary>
    public class BlowFish2 : VitalityFishItem
    {
        public override FishID FishID => FishID.BlowFish2;
        public override string IconName => "BlowFish2";
        public override string SilhouetteIconName => "BlowFish2";
    }
}
