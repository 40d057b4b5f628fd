using Cysharp.Threading.Tasks;
using Obmelia;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;

namespace GPM.UI
{
    // Opens the popups that live outside the play scene's common UI.
    public class PopupOpenProvider : MonoBehaviourSingleton<PopupOpenProvider>
    {
        [SerializeField] public InputNamePopup _inputNamePopup;

        public void OpenNamePopup() => OpenNamePopupAsync().Forget();

        async UniTask OpenNamePopupAsync()
        {
            await _inputNamePopup.StartProcess();
            GallerySceneHandler.DataCheck();
        }
    }
}
