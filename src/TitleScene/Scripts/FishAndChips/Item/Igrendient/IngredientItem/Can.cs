/*
 * A catchable item with a fixed Korean description and the default silhouette name, CanSilhouette.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 통조림
    /// </summary>
    public class Can : FishItem
    {
        public override FishID FishID => FishID.Can;
        public override string Description => "고기가 들어있다";
        public override string IconName => "Can";
    }
}
