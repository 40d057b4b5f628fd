/*
 * The second Eel variant. Its icon and silhouette both use the plain name Eel2.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 뱀장어2
    /// </summary>
    public class Eel2 : VitalityFishItem
    {
        public override FishID FishID => FishID.Eel2;
        public override string IconName => "Eel2";
        public override string SilhouetteIconName => "Eel2";
    }
}
