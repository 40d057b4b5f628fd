/*
 * Defines a gift item priced at 350; through IGiftItem it exposes IncreaseFavor, a fixed favor
 * gain of 5, alongside a fixed name and description.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class TeddyBear : ItemBase, IGiftItem {
        public override string Name { get => "熊のぬいぐるみ"; }
        public override string Description { get => "贈り物用のぬいぐるみ"; }
        public override int Price { get => 350; }
        public override string IconName { get => IconNames.TeddyBear; }
        public int IncreaseFavor { get => 5; }
    }
} // End Namespace: Obmelia.PlayScene.Item
