/*
 * The second CatFish variant. Its icon and silhouette both use the plain name CatFish2.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 메기2
    /// </summary>
    public class CatFish2 : VitalityFishItem
    {
        public override FishID FishID => FishID.CatFish2;
        public override string IconName => "CatFish2";
        public override string SilhouetteIconName => "CatFish2";
    }
}
