using System;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Manager
{
    // A question with options, asked in the selection popup (its buttons named Option0, Option1, ...)
    public static class OptionDialog
    {
        public class Parameter
        {
            public string TitleText;
            public string[] OptionTexts;
            public Action[] PointerActions;
        }

        // The chosen option's index; -1 when there is no popup
        public static async UniTask<int> Ask(Parameter parameter)
        {
            var popup = UIManager.Instance != null ? UIManager.Instance.GetUI<SelectionPopup>() : null;
            if (popup == null) return -1;
            int chosen = -1;
            popup.gameObject.SetActive(true);
            popup.Init(new SelectionPopupData(parameter.TitleText,
                parameter.OptionTexts.Select((text, i) => new ButtonData(text, () => chosen = i)).ToList()));
            for (int i = 0; i < popup.ActiveButtons.Count; i++) popup.ActiveButtons[i].name = "Option" + i;
            await popup.OpenUI();
            await UniTask.WaitUntil(() => chosen >= 0);
            return chosen;
        }
    }
}
