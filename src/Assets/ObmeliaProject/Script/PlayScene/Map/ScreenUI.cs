using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // The town map's full-screen panels: the monologue about a spot, the clearance cover
    public static class ScreenUI
    {
        public static readonly Dictionary<ScreenID, SpotID> _shown = new();

        public static void ShowScreen(ScreenID screenID, SpotID spotID)
        {
            _shown[screenID] = spotID;
            UIManager.Alert(SpotManager.Instance != null && SpotManager.Instance._spots.ContainsKey(spotID) ? SpotManager.Instance.Name(spotID) : spotID.ToString(),
                LocalizeManager.LocalizeText($"Monologue.{spotID}"));
        }

        // Hides the panel (at once or after its fade) and returns when it is gone
        public static async UniTask WaitHideAsync(ScreenID screenID, bool immediately)
        {
            _shown.Remove(screenID);
            if (!immediately) await UniTask.Delay(300);
        }
    }
}
