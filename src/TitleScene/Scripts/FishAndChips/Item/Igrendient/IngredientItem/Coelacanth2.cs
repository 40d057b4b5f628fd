/*
 * The second Coelacanth variant, also needed by SteamedRockfish. Its silhouette uses the plain
 * icon name.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 실러캔스2
    /// </summary>
    public class Coelacanth2 : VitalityFishItem
    {
        public override FishID FishID => FishID.Coelacanth2;
        public override string IconName => "Coelacanth2";
        public override string SilhouetteIconName => "Coelacanth2";
    }
}
