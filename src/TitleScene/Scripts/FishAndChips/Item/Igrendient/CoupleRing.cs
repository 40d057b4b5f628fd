/*
 * An ingredient required by ClamChowder. It sets its item type to Cook, the same type the dishes
 * report.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 커플링
    /// </summary>
    public class CoupleRing : ItemBase
    {
        public override string Name => "커플링";
        public override string Description => "요리 재료로 사용할 수 있습니다.";
        public override ItemType ItemType => ItemType.Cook;
        public override string IconName => "CoupleRing";
    }
}
