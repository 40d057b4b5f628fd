using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // The actor that speaks a character's lines in the common dialogue window; the player is free again when they end
    public class DefaultDialogueActor
    {
        public static DefaultDialogueActor Instance { get; } = new();

        public async UniTask StartDialogue(List<DialogueData> datas)
        {
            // A null or empty list, or a missing UI manager, skips the window. The window gets its
            // own copy, so later edits to the caller's list do not reach it.
            if (datas != null && datas.Count > 0 && CommonUIManager.Instance != null)
                await CommonUIManager.Instance.StartDialogue(new List<DialogueData>(datas));
            // This runs even when no dialogue was shown, so the player always returns to Normal
            // here.
            GameManager.Instance.Play.Player.State = CharacterState.Normal;
        }
    }
}
