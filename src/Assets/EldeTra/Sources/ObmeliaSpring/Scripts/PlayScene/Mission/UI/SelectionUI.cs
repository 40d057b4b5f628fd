using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;

namespace ValvoMex.UI
{
    // A choice put to the player: the answers are the entries of the play scene's interaction menu
    public class SelectionUI
    {
        public static readonly SelectionUI instance = new();

        public bool IsShown { get; private set; }

        public void Show(List<SelectionData> selections)
        {
            IsShown = true;
            var ui = CommonUIManager.Instance;
            if (ui == null) return;
            ui.StartInteraction(selections.Select((s, i) => new InteractionUIData(s.text, () => s.clickAction?.Invoke(i))).ToList()).Forget();
        }

        public void Hide() => IsShown = false;
    }
}
