/*
 * Defines one of the lettered seal items: name and description share a fixed string, the price is
 * 5000, and the icon is its own IconNames entry.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SealH : ItemBase {
        public override string Name { get => "封印H"; }
        public override string Description { get => "封印H"; }
        public override int Price { get => 5000; }
        public override string IconName { get => IconNames.SealH; }
    }
} // End Namespace: Obmelia.PlayScene.Item
