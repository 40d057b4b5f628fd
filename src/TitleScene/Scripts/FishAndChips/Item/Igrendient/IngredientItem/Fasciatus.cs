/*
 * A vitality fish item that overrides the silhouette so it matches its icon name, Fasciatus.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 보라비늘돔
    /// </summary>
    public class Fasciatus : VitalityFishItem
    {
        public override FishID FishID => FishID.Fasciatus;
        public override string IconName => "Fasciatus";
        public override string SilhouetteIconName => "Fasciatus";
    }
}
