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
    public class Salt : ItemBase {
        public override string Name { get => "塩"; }
        public override string Description { get => "塩"; }
        public override string IconName { get => IconNames.Salt; }
    }
} // End Namespace: Obmelia.PlayScene.Item
