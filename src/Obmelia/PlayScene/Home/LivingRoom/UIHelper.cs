using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public static class UIHelper
    {
        // An information popup (title and text) the player closes; the width is the art's and not used here.
        public static async UniTask ShowInformationPopupAsync(string title, string text, int width = 0)
        {
            // Without a PopupManager this returns at once and shows nothing.
            if (PopupManager.Instance != null) await PopupManager.Instance.ShowAlertPopup(title, text);
        }
    }
}
