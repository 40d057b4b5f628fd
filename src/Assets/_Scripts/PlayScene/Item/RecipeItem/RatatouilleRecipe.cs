/*
 * Recipe item for Ratatouille; its CookID lets RecipeItemBase look up the displayed name and
 * description in the cook info database.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class RatatouilleRecipe : RecipeItemBase {
        public override string IconName { get => IconNames.Ratatouille; }
        public override ItemID CookID { get => ItemID.Ratatouille; }
    }
} // End Namespace: Obmelia.PlayScene.Item
