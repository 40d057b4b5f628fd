using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;

namespace Obmelia.Utilities
{
    // Asami is still asleep in the daytime: her sleepy line is said instead of the action.
    public class WakeUpAsamiFlow
    {
        public static WakeUpAsamiFlow Instance { get; } = new();

        // False when there is no one to hear it (no dialogue UI).
        public async UniTask<bool> StartBubbleDialog_WakeUp_Sleepy_03(InteractBubbleInfo info)
        {
            if (info == null || CommonUIManager.Instance == null) return false;
            await DialogueManager.TalkAreaDialogue(new DialogueData(info.Speaker.ToString(), info.Text));
            return true;
        }
    }
}
