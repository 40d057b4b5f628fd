/*
 * Recipe item for SquidPorridge; its CookID lets RecipeItemBase look up the displayed name and
 * description in the cook info database.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SquidPorridgeRecipe : RecipeItemBase {
        public override string IconName { get => IconNames.SquidPorridge; }
        public override ItemID CookID { get => ItemID.SquidPorridge; }
    }
} // End Namespace: Obmelia.PlayScene.Item
