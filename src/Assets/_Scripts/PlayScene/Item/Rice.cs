/*
 * Defines an inventory item whose name and description are one fixed string, priced at 50 and
 * drawn with the rice icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class Rice : ItemBase {
        public override string Name { get => "米"; }
        public override string Description { get => "米"; }
        public override int Price { get => 50; }
        public override string IconName { get => IconNames.Rice; }
    }
} // End Namespace: Obmelia.PlayScene.Item
