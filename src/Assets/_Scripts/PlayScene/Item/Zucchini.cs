/*
 * Defines an inventory item whose name and description are one fixed string, priced at 500 and
 * drawn with the zucchini icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class Zucchini : ItemBase {
        public override string Name { get => "ズッキーニ"; }
        public override string Description { get => "ズッキーニ"; }
        public override int Price { get => 500; }
        public override string IconName { get => IconNames.Zucchini; }
    }
} // End Namespace: Obmelia.PlayScene.Item
