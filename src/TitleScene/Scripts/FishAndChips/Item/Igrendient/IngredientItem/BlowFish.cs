/*
 * A fish item whose silhouette name drops the default Silhouette suffix and matches its icon name.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 복어1
    /// </summary>
    public class BlowFish : VitalityFishItem
    {
        public override FishID FishID => FishID.BlowFish;
        public override string IconName => "BlowFish";
        public override string SilhouetteIconName => "BlowFish";
    }
}
