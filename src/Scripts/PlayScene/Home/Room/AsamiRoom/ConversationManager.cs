using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    // Keeps the talk state of each object's bubble (by the bubble object's path), so a cleaned routine stays cleaned.
    public class ConversationManager : Singleton<ConversationManager>
    {
        public readonly Dictionary<string, ConversationState> _states = new();

        public void SetStateAndSave(InteractBubble bubble, ConversationState state)
        {
            bubble.ConversationState = state;
            _states[Key(bubble)] = state;
        }

        static string Key(InteractBubble bubble) => bubble.transform.parent != null ? bubble.transform.parent.name + "/" + bubble.name : bubble.name;
    }
}
