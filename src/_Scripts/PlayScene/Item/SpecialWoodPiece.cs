/*
 * Defines an inventory item whose name and description are one fixed string, priced at 0 unlike
 * the plain wood piece's 100, with its own icon entry.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SpecialWoodPiece : ItemBase {
        public override string Name { get => "特別な木片"; }
        public override string Description { get => "特別な木片"; }
        public override int Price { get => 0; }
        public override string IconName { get => IconNames.SpecialWoodPiece; }
    }
} // End Namespace: Obmelia.PlayScene.Item
