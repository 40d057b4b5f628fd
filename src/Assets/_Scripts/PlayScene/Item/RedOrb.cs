/*
 * Defines an inventory item whose name and description are one fixed string, priced at 5000 and
 * drawn with its own RedOrb icon entry.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class RedOrb : ItemBase {
        public override string Name { get => "赤い球"; }
        public override string Description { get => "赤い球"; }
        public override int Price { get => 5000; }
        public override string IconName { get => IconNames.RedOrb; }
    }
} // End Namespace: Obmelia.PlayScene.Item
