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
    public class Tomato : ItemBase {
        public override string Name { get => "トマト"; }
        public override string Description { get => "トマト"; }
        public override int Price { get => 500; }
        public override string IconName { get => IconNames.Tomato; }
    }
} // End Namespace: Obmelia.PlayScene.Item
