using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.UI
{
    // The view of the area (spot) the player is in: hidden while a mission's map shows, back when the mission is done
    public static class AreaDesignerService
    {
        public static readonly AreaView Controller = new();

        public class AreaView
        {
            public bool IsFadedOut;

            public UniTask FadeOutCurrAreaView()
            {
                IsFadedOut = true;
                SpotManager.Instance?.HideCurrentSpot();
                return UniTask.CompletedTask;
            }

            public void FadeInCurrAreaView()
            {
                if (!IsFadedOut) return;
                IsFadedOut = false;
                SpotManager.Instance?.ShowCurrentSpot();
            }

            // Runs onComplete once the mission is finished (its object is what the map points at)
            public void StartDetectComplete(MissionID missionID, Func<UniTask> onComplete, MissionObjectID objectID) =>
                UniTask.WaitUntil(() => MissionManager.Instance.HasFinished(missionID)).ContinueWith(onComplete).Forget();
        }
    }
}
