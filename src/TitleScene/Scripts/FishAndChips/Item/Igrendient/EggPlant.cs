/*
 * A vegetable ingredient used by both Ratatouille and SteamedRockfish, priced at 100.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 가지
    /// </summary>
    public class EggPlant : ItemBase
    {
        public override string Name => "가지";
        public override string Description => "요리에 사용할 수 있다";
        public override int Price => 100;
        public override string IconName => "EggPlant";
    }
}
