/*
 * The second Fasciatus variant. Its icon and silhouette both resolve to Fasciatus2, without the
 * suffix.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 보라비늘돔2
    /// </summary>
    public class Fasciatus2 : VitalityFishItem
    {
        public override FishID FishID => FishID.Fasciatus2;
        public override string IconName => "Fasciatus2";
        public override string SilhouetteIconName => "Fasciatus2";
    }
}
