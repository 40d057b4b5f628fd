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
    public class TakaneTVDriver : ItemBase {
        public override string Name { get => "タカネ家のドライバー"; }
        public override string Description { get => "タカネ家のドライバー"; }
        public override ItemType ItemType { get => ItemType.QuestItem; }
        public override string IconName { get => IconNames.TakaneTVDriver; }
    }
} // End Namespace: Obmelia.PlayScene.Item
