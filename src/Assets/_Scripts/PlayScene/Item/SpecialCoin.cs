/*
 * Defines a quest-type item: ItemType is overridden to QuestItem, name and description share one
 * fixed string, and Price is left to ItemBase.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SpecialCoin : ItemBase {
        public override string Name { get => "特別コイン"; }
        public override string Description { get => "特別コイン"; }
        public override ItemType ItemType { get => ItemType.QuestItem; }
        public override string IconName { get => IconNames.SpecialCoin; }
    }
} // End Namespace: Obmelia.PlayScene.Item
