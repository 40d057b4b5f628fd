/*
 * Defines an inventory item whose name and description are one fixed string, priced at 500 and
 * drawn with the tomato icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class Tomato : ItemBase {
        public override string Name { get => "トマト"; }
        public override string Description { get => "トマト"; }
        public override int Price { get => 500; }
        public override string IconName { get => IconNames.Tomato; }
    }
} // End Namespace: Obmelia.PlayScene.Item
