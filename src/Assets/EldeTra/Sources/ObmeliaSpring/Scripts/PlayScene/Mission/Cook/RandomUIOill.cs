using System.Linq;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The cooking menu's check: the player holds every ingredient of the recipe
    public static class RandomUIOill
    {
        public static bool CanCook(CookRecipe recipe) =>
            recipe.Ingredients.All(p => (DataRepositoryManager.Instance.GetItemData(p.Key)?.IHave ?? 0) >= p.Value);
    }
}
