using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // Haruko's recipe mission: the ratatouille made with a green hot pepper
    public class Cook_To_Haruko : MissionTableEntry
    {
        /// <summary>
        /// One recipe: one green hot pepper makes a ratatouille.
        /// </summary>
        public readonly List<CookRecipe> _recipes = new()
        {
            new CookRecipe { targetItemID = ItemID.Ratatouille, Ingredients = { { ItemID.GreenHotPepper, 1 } } },
        };
    }
}
