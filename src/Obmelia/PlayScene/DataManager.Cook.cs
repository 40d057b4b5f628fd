/*
 * Holds the cooking master data as static tables on DataManager, plus ItemID helpers that tell
 * cooked dishes from fact-model produce and load item button art. Each nested table is created
 * once, while DataManager's static fields are set up, so the Resources.Load calls in RecipeData
 * and UIImageDatabase run at that moment and are not repeated. The ingredient, drop-witch,
 * fact-model and TOD maps start empty. IsFact reads whatever FactModelToItemMap holds at the
 * moment it is called.
 */
using System;
using System.Collections.Generic;
using Obmelia.PlayScene.Item;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Cooking master data (recipes, ingredient slots, chef messages).
    public partial class DataManager
    {
        public static readonly CookDataTable CookData = new();
        public static readonly CookOption CookOptionModel = new();
        public static readonly Dictionary<ItemID, CookIngredientData> CookingIngredientDataMap = new();
        public static readonly FormulaData CommonFormulaData = new();
        /// <summary>
        /// Keyed by character, with a separate map for the fail and the success trigger; both start
        /// empty.
        /// </summary>
        public static readonly Dictionary<CharacterID, TodTriggerID> DropWitchFailMap = new();
        public static readonly Dictionary<CharacterID, TodTriggerID> DropWitchSuccessMap = new();
        public static readonly Dictionary<string, List<ItemID>> FactModelToItemMap = new();
        public static readonly TodDataTable TodData = new();
        public static readonly UIImageDatabase UIDatabase = new();

        public class CookDataTable
        {
            public readonly RecipeData Recipe = new();
        }

        public class RecipeData
        {
            public Sprite Sprite = Resources.Load<Sprite>("Images/Cook/Recipe");
        }

        public class CookOption
        {
            // per user character: cooking ignores the recipe conditions
            public readonly bool[] IgnoreCondition = new bool[Enum.GetValues(typeof(CharacterID)).Length];
        }

        public class FormulaData
        {
            /// <summary>
            /// Clamp01 keeps the factor inside 0..1: 1.4 gives 1, -0.2 gives 0, and 0.35 is passed
            /// through unchanged.
            /// </summary>
            public float Formula11_BurnabilityFactor(float burnability) => Mathf.Clamp01(burnability);
        }

        public class TodDataTable
        {
            public readonly Dictionary<string, TODData> ActiveMessageDataMap = new();
        }

        public class UIImageDatabase
        {
            public Sprite FactProduceButtonImage = Resources.Load<Sprite>("Images/Cook/FactProduceButton");
            public Sprite NamedProduceButtonImage = Resources.Load<Sprite>("Images/Cook/NamedProduceButton");
            public Sprite NormalRarityBadge = Resources.Load<Sprite>("Images/Cook/NormalRarityBadge");
            public Sprite RareRarityBadge = Resources.Load<Sprite>("Images/Cook/RareRarityBadge");
            public Sprite UniqueRarityBadge = Resources.Load<Sprite>("Images/Cook/UniqueRarityBadge");
            public Sprite EpicRarityBadge = Resources.Load<Sprite>("Images/Cook/EpicRarityBadge");
            public Sprite LegendaryRarityBadge = Resources.Load<Sprite>("Images/Cook/LegendaryRarityBadge");
        }
    }

    public static class ItemCookExtensions
    {
        public static readonly ItemID[] CookedItems = { ItemID.ClamChowder, ItemID.FriedFish, ItemID.MackerelRice, ItemID.Ratatouille, ItemID.SquidPorridge, ItemID.SteamedRockfish };

        /// <summary>
        /// A linear Array.IndexOf over the six dishes above; any other ItemID, including one that
        /// is cooked somewhere else, gives false.
        /// </summary>
        public static bool IsCook(this ItemID id) => Array.IndexOf(CookedItems, id) >= 0;

        // produce of a fact model (DataManager.FactModelToItemMap)
        public static bool IsFact(this ItemID id)
        {
            // Walks every list in the map until it finds the id, so the cost grows with the total
            // number of produce entries; with an empty map the answer is false.
            foreach (var items in DataManager.FactModelToItemMap.Values)
                if (items.Contains(id)) return true;
            return false;
        }

        /// <summary>
        /// The path comes from the enum name, so ItemID.FriedFish loads
        /// "Images/Item/FriedFish_Button"; Resources.Load gives null when no such asset exists.
        /// </summary>
        public static Sprite GetItemButtonImage(this ItemID id) => Resources.Load<Sprite>($"Images/Item/{id}_Button");
    }
}
