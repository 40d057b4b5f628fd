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
    public class SteamedRockfishRecipe : RecipeItemBase {
        public override string IconName { get => IconNames.SteamedRockfish; }
        public override ItemID CookID { get => ItemID.SteamedRockfish; }
    }
} // End Namespace: Obmelia.PlayScene.Item
