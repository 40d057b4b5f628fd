/*
 * A vitality fish needed by FriedFish. Its icon and silhouette share the name Flounder.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 광어
    /// </summary>
    public class Flounder : VitalityFishItem
    {
        public override FishID FishID => FishID.Flounder;
        public override string IconName => "Flounder";
        public override string SilhouetteIconName => "Flounder";
    }
}
