/*
 * Defines a quest item, with ItemType overridden to QuestItem and one fixed string for name and
 * description; Price is not overridden, so ItemBase supplies it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class TakaneTVLine : ItemBase {
        public override string Name { get => "テレビの線"; }
        public override string Description { get => "テレビの線"; }
        public override ItemType ItemType { get => ItemType.QuestItem; }
        public override string IconName { get => IconNames.TakaneTVLine; }
    }
} // End Namespace: Obmelia.PlayScene.Item
