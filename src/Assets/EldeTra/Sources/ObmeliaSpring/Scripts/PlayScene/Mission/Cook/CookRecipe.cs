using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // A dish a mission teaches and what it takes
    public class CookRecipe
    {
        public ItemID targetItemID;
        public readonly Dictionary<ItemID, int> Ingredients = new();
    }
}
