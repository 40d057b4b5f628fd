/*
 * A vitality fish item whose icon and silhouette names are both CatFish, with no suffix.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 메기1
    /// </summary>
    public class CatFish : VitalityFishItem
    {
        public override FishID FishID => FishID.CatFish;
        public override string IconName => "CatFish";
        public override string SilhouetteIconName => "CatFish";
    }
}
