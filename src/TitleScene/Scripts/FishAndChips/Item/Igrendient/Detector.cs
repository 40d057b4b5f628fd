namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 식칼
    /// </summary>
    public class Detector : ItemBase
    {
        public override string Name => "식칼";
        public override string Description => "요리에 사용할 수 있다";
        public override ItemType ItemType => ItemType.Cook;
        public override string IconName => "Detector";
    }
}
