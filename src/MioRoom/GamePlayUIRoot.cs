using System.Collections.Generic;
using Obmelia.PlayScene;

namespace MPack
{
    // The play scene's UI root: the action log prints what the player's actions bring about
    public class GamePlayUIRoot
    {
        public static GamePlayUIRoot Instance { get; } = new();

        public MessageLog ActionLog { get; } = new();

        public class MessageLog
        {
            public readonly List<string> Messages = new();

            public void MessagesAdd(string message)
            {
                Messages.Add(message);
                CommonUIManager.Instance?.ShowNotice(message);
            }
        }
    }
}
