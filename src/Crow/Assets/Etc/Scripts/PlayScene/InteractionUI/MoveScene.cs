/*
 * Moves the player between spots for the interaction menu; a move succeeds only when a spot
 * manager exists and allows the spot to be entered.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Moves of the default interaction menu
    public static class MoveScene
    {
        /// <summary>
        /// The synchronous result comes back as a finished task, false when the kitchen cannot be
        /// entered.
        /// </summary>
        public static UniTask<bool> MoveToKitchenScene() => UniTask.FromResult(Move(SpotID.Home_Kitchen));

        // This game has no classroom spot
        public static bool MoveToClassRoomScene()
        {
            Debug.LogWarning("MoveScene: there is no classroom spot");
            return false;
        }

        static bool Move(SpotID spotID)
        {
            var spots = SpotManager.Instance;
            if (spots == null || !spots.CanEnter(spotID)) return false;
            spots.Enter(spotID);
            return true;
        }
    }
}
