/*
 * Recipe item for MackerelRice; its CookID lets RecipeItemBase look up the displayed name and
 * description in the cook info database.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class MackerelRiceRecipe : RecipeItemBase {
        public override string IconName { get => IconNames.MackerelRice; }
        public override ItemID CookID { get => ItemID.MackerelRice; }
    }
} // End Namespace: Obmelia.PlayScene.Item
