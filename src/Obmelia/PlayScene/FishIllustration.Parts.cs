using Cysharp.Threading.Tasks;
using Obmelia.Settings;

namespace Obmelia.PlayScene
{
    // The fish book shown from the bottom bar (CommonUIManager.ShowFishIllustration); a close request of the
    // heroine book closes it
    public partial class FishIllustration
    {
        public bool _isWired;

        public void ShowUI()
        {
            // The popup and the close-request handler are hooked up on the first show only,
            // however often the book is shown.
            if (!_isWired)
            {
                _isWired = true;
                _fishIllustrationPopup.Init(this);
                EventDispatcher.OnEvent<RequestCloseHeroineBookEvent>(gameObject, _ => HideUI());
            }
            // OpenUI is started while the book is still inactive, which is why its
            // isActiveAndEnabled check refreshes the slots at once.
            OpenUI().Forget();
            gameObject.SetActive(true);
        }

        public void HideUI()
        {
            CloseUI().Forget();
            gameObject.SetActive(false);
            // Called on every hide, even when the book was opened some other way.
            CommonUIManager.Instance.SetActiveBottomButton(true); // hidden by the bottom bar's fish-book button
        }
    }

    // the detail popup is hidden when closed
    public partial class FishIllustrationPopup
    {
        public override UniTask CloseUI()
        {
            gameObject.SetActive(false);
            return base.CloseUI();
        }
    }
}
