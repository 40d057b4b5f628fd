namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 장화
    /// </summary>
    public class Boots : FishItem
    {
        public override FishID FishID => FishID.Boots;

        public override string Description => "고등어를 주워왔다";
        public override string IconName => "Boots";
    }
}
