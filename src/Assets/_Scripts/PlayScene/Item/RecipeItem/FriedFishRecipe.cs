/*
 * Recipe item for FriedFish; its CookID lets RecipeItemBase look up the displayed name and
 * description in the cook info database.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class FriedFishRecipe : RecipeItemBase {
        public override string IconName { get => IconNames.FriedFish; }
        public override ItemID CookID { get => ItemID.FriedFish; }
    }
} // End Namespace: Obmelia.PlayScene.Item
