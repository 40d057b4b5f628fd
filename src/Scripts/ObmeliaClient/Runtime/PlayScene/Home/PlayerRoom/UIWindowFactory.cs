using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home.PlayerRoom;

namespace Obmelia.UI.Window
{
    // The home's windows: a yes-or-no question (the selection popup), the player's vitality (a notice) and a line of talk
    public static class UIWindowFactory
    {
        public class YesOrNoDialog
        {
            public string _text;
            public Action _onNo, _onYes;

            // Shown until answered
            public async UniTask ActivateUntilHidden()
            {
                if (await YesOrNoPopup.Ask(_text)) _onYes?.Invoke();
                else _onNo?.Invoke();
            }
        }

        public class PlayerStateUI
        {
            public int _vitality;
            public void Activate() => CommonUIManager.Instance.ShowNotice($"{CostManager.Instance.Name(CostID.Vitality)} {_vitality}");
            public void Hide() => CommonUIManager.Instance.HideNoticeUI();
        }

        public class Dialog
        {
            public string _text;
            public UniTask _shown = UniTask.CompletedTask;

            // Shown until the player reads it through
            public void Activate() => _shown = CommonUIManager.Instance.StartDialogue(new DialogueData("", _text));
            public UniTask WaitForHide() => _shown;
        }

        public static YesOrNoDialog GetYesOrNoDialog(string text, Action onNo, Action onYes) => new() { _text = text, _onNo = onNo, _onYes = onYes };
        public static PlayerStateUI GetPlayerStateUI(int vitality) => new() { _vitality = vitality };
        public static Dialog GetDialog(string text) => new() { _text = text };
    }

    // The screen's fade: the play scene's loading cover darkens it (FadeIn) and clears it (FadeOut)
    public static class WindowManager
    {
        public const float FadeDuration = 0.5f;

        static FadeLoadingUI Cover => (FadeLoadingUI)SceneChangerContainer.Instance._loadingUI;

        public static async UniTask FadeIn()
        {
            Cover._mainPanel.SetActive(true);
            await Cover._fadeImage.DOFade(1f, FadeDuration).AsyncWaitForCompletion();
        }

        public static async UniTask FadeOut()
        {
            await Cover._fadeImage.DOFade(0f, FadeDuration).AsyncWaitForCompletion();
            Cover._mainPanel.SetActive(false);
        }
    }
}
