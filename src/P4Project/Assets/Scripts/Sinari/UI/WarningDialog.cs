using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Home.PlayerRoom;

namespace Sinari.UI
{
    // A yes-or-no warning asked while an event goes on; IsDecideYes holds the answer (the default until the player answers)
    public class WarningDialog
    {
        public bool IsDecideYes;
        public bool IsOpen;

        public async UniTask Open(string text, bool defaultYes)
        {
            IsDecideYes = defaultYes;
            IsOpen = true;
            IsDecideYes = await YesOrNoPopup.Ask(text);
            IsOpen = false;
        }
    }
}
