using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    public static class Utility
    {
        // A hotel chore: refused while another mini-game plays, when its game is not in the scene, or when the player lacks the vitality it costs;
        // else the vitality is spent and the mini-game played. True when it was cleared.
        public static async UniTask<bool> CheckAndPlayMiniGame(MiniGameID miniGameID)
        {
            var manager = MiniGameManager.Instance;
            if (manager == null || manager.IsPlaying || manager._miniGames == null || !manager._miniGames.ContainsKey(miniGameID)) return false;
            if (!CostManager.Instance.CanUseCost(CostID.Vitality, manager.HotelWorkNeedVitality))
            {
                UIManager.Alert(LocalizeManager.LocalizeText("HOUSEWORK_NOT_ENOUGH_VITALITY"));
                return false;
            }
            CostManager.Instance.UseCost(CostID.Vitality, manager.HotelWorkNeedVitality);
            return await manager.StartMiniGame(miniGameID);
        }

        public static Vector2 RandomDirection() => Random.value < 0.5f ? Vector2.left : Vector2.right;
    }
}
