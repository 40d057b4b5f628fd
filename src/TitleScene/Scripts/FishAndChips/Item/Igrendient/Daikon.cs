/*
 * A vegetable ingredient used in Ratatouille, with a fixed price of 100 and no override of its
 * item type.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 무
    /// </summary>
    public class Daikon : ItemBase
    {
        public override string Name => "무";
        public override string Description => "요리에 사용할 수 있다";
        public override int Price => 100;
        public override string IconName => "Daikon";
    }
}
