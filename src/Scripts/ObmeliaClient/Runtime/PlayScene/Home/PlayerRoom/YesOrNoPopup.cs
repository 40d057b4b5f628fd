using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    // Asks a yes-or-no question in the selection popup (its buttons named Yes and No); false when there is no popup
    public static class YesOrNoPopup
    {
        public static async UniTask<bool> Ask(string text)
        {
            var popup = UIManager.Instance != null ? UIManager.Instance.GetUI<SelectionPopup>() : null;
            if (popup == null) return false;

            bool? yes = null;
            popup.gameObject.SetActive(true);
            popup.Init(new SelectionPopupData(text, new List<ButtonData> { new("예", () => yes = true), new("취소", () => yes = false) }));
            popup.ActiveButtons[0].name = "Yes";
            popup.ActiveButtons[1].name = "No";
            await popup.OpenUI();
            await UniTask.WaitUntil(() => yes.HasValue);
            return yes.Value;
        }
    }
}
