using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;

namespace Obmelia.UI.Tutorial
{
    // Dialogue told over the whole screen: the common dialogue window
    public class FullscreenDialogueController
    {
        public static readonly FullscreenDialogueController Instance = new();

        public UniTask GetDialogue(List<DialogueData> datas) => CommonUIManager.Instance.StartDialogue(datas);
    }
}
