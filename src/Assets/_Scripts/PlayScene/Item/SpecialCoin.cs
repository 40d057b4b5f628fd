using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Player;
using Obmelia.PlayScene.Player.Movements;
using Obmelia.PlayScene.CharacterScheduler;
using Obmelia.PlayScene.HintDisplayer;
using Obmelia.PlayScene.InteractionDisplayer;
using Obmelia.ItemDb;
using Obmelia.FsmDb;
using UI.PlayScene;
using Steamworks;

namespace Obmelia.PlayScene.Item { // Start Namespace: Obmelia.PlayScene.Item
    public class SpecialCoin : ItemBase {
        public override string Name { get => "特別コイン"; }
        public override string Description { get => "特別コイン"; }
        public override ItemType ItemType { get => ItemType.QuestItem; }
        public override string IconName { get => IconNames.SpecialCoin; }
    }
} // End Namespace: Obmelia.PlayScene.Item
