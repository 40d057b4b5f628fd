/*
 * A vitality fish that overrides IncreaseVitalityAmount to 20. Its icon and silhouette names are
 * both Crab.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 게
    /// </summary>
    public class Crab : VitalityFishItem
    {
        public override FishID FishID => FishID.Crab;
        public override string IconName => "Crab";
        public override string SilhouetteIconName => "Crab";
        public override int IncreaseVitalityAmount => 20;
    }
}
