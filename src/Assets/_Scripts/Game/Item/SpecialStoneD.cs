/*
 * Defines an inventory item whose name and description are one fixed string, priced at 3000 and
 * drawn with the icon shared by the other special stones.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SpecialStoneD : ItemBase {
        public override string Name { get => "特別な石・丸玉"; }
        public override string Description { get => "特別な石・丸玉"; }
        public override int Price { get => 3000; }
        public override string IconName { get => IconNames.SpecialStone; }
    }
} // End Namespace: Obmelia.PlayScene.Item
