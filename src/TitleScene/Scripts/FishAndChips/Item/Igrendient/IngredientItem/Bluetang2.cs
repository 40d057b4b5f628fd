/*
 * The second Bluetang variant. It overrides the silhouette so it uses the plain name Bluetang2
 * without the suffix.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 블루탱2
    /// </summary>
    public class Bluetang2 : VitalityFishItem
    {
        public override FishID FishID => FishID.Bluetang2;
        public override string IconName => "Bluetang2";
        public override string SilhouetteIconName => "Bluetang2";
    }
}
