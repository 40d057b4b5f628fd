/*
 * Holds one bubble's content ID, speaker, text and side, as built by HomeDialogData.
 */
using Obmelia.Utilities;

namespace Obmelia.PlayScene.Home
{
    public class InteractBubbleInfo
    {
        public BubbleContentID ContentID;
        public CharacterID Speaker;
        public string Text;
        public InteractBubble.Position Position;
    }
}
