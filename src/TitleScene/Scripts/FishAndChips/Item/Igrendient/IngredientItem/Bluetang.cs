/*
 * A fish item whose name and price come from FishItem lookups by FishID; its icon and silhouette
 * share one name.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 블루탱
    /// </summary>
    public class Bluetang : VitalityFishItem
    {
        public override FishID FishID => FishID.Bluetang;
        public override string IconName => "Bluetang";
        public override string SilhouetteIconName => "Bluetang";
    }
}
