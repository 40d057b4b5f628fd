/*
 * A plain ingredient that appears in most of the dish recipes here; it overrides only its name,
 * description and icon.
 */
namespace Obmelia.PlayScene.Item
{
    /// <summary>
    /// 식용 기름
    /// </summary>
    public class CookingOil : ItemBase
    {
        public override string Name => "식용 기름";
        public override string Description => "생선을 요리할 수 있다";

        public override string IconName => "CookingOil";
    }
}
