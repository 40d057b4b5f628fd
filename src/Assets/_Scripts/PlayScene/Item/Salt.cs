/*
 * Defines an item with one fixed string for name and description; Price is not overridden, so
 * ItemBase supplies it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class Salt : ItemBase {
        public override string Name { get => "塩"; }
        public override string Description { get => "塩"; }
        public override string IconName { get => IconNames.Salt; }
    }
} // End Namespace: Obmelia.PlayScene.Item
