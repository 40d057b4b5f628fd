using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;

namespace Obmelia.Utilities.ChoiceDialog
{
    // Asks which of an object's mini-games to play (the selection popup, one button per game and a cancel);
    // the chosen game, or None when cancelled.
    public class MiniGameChoiceDialog
    {
        public const string CancelText = "취소";

        public readonly System.Func<string> Text;
        public readonly List<MiniGameID> Choices;

        public MiniGameChoiceDialog(System.Func<string> text, List<MiniGameID> choices)
        {
            Text = text;
            Choices = choices;
        }

        public async UniTask<MiniGameID> ShowAsync()
        {
            var popup = UIManager.Instance != null ? UIManager.Instance.GetUI<SelectionPopup>() : null;
            if (popup == null) return MiniGameID.None;

            var chosen = MiniGameID.None;
            var answered = false;
            var buttons = Choices.Select(id => new ButtonData(MiniGameManager.Instance.GetName(id), () => (chosen, answered) = (id, true))).ToList();
            buttons.Add(new ButtonData(CancelText, () => answered = true));
            popup.gameObject.SetActive(true);
            popup.Init(new SelectionPopupData(Text(), buttons));
            // the choice buttons are named after their game (the last one is the cancel)
            for (int i = 0; i < popup.ActiveButtons.Count; i++) popup.ActiveButtons[i].name = i < Choices.Count ? Choices[i].ToString() : "Cancel";
            await popup.OpenUI();
            await UniTask.WaitUntil(() => answered);
            return chosen;
        }
    }
}
