/*
 * Turns event messages into dialogue lines and awaits their display in the common dialogue window,
 * skipping them when no window manager exists.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The event messages: each shows in the dialogue window
    public static class MessagingOptions
    {
        /// <summary>
        /// No speaker name is given, and ExtraText is appended straight after Text: "Hi" and "：3"
        /// show as "Hi：3".
        /// </summary>
        public static UniTask MessageAdd(MessageElement element) => MessageAdd(new DialogueData(string.Empty, element.Text + element.ExtraText));

        public static async UniTask MessageAdd(DialogueData data)
        {
            if (CommonUIManager.Instance != null) await CommonUIManager.Instance.StartDialogue(data);
        }
    }
}
