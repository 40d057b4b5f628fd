/*
 * A vitality fish needed by SteamedRockfish. Its icon and silhouette share the name Coelacanth.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 실러캔스
    /// </summary>
    public class Coelacanth : VitalityFishItem
    {
        public override FishID FishID => FishID.Coelacanth;
        public override string IconName => "Coelacanth";
        public override string SilhouetteIconName => "Coelacanth";
    }
}
