/*
 * A vitality fish item whose icon and silhouette names are both Eel, with no suffix.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 뱀장어1
    /// </summary>
    public class Eel : VitalityFishItem
    {
        public override FishID FishID => FishID.Eel;
        public override string IconName => "Eel";
        public override string SilhouetteIconName => "Eel";
    }
}
