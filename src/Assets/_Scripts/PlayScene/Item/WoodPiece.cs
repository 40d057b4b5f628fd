/*
 * Defines an inventory item whose name and description are one fixed string, priced at 100 and
 * drawn with the wood piece icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class WoodPiece : ItemBase {
        public override string Name { get => "木片"; }
        public override string Description { get => "木片"; }
        public override int Price { get => 100; }
        public override string IconName { get => IconNames.WoodPiece; }
    }
} // End Namespace: Obmelia.PlayScene.Item
