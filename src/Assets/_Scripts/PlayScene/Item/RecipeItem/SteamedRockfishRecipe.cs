/*
 * Recipe item for SteamedRockfish; its CookID lets RecipeItemBase look up the displayed name and
 * description in the cook info database.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SteamedRockfishRecipe : RecipeItemBase {
        public override string IconName { get => IconNames.SteamedRockfish; }
        public override ItemID CookID { get => ItemID.SteamedRockfish; }
    }
} // End Namespace: Obmelia.PlayScene.Item
