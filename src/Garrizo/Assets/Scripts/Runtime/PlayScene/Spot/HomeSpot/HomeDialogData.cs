/*
 * Maps each bubble content ID to a fixed speaker and line, and builds an InteractBubbleInfo from
 * one entry, placed right or left as asked.
 */
using System.Collections.Generic;
using Obmelia.Utilities;

namespace Obmelia.PlayScene.Home
{
    // The home's bubble lines, by content.
    public class HomeDialogData
    {
        public readonly Dictionary<BubbleContentID, (CharacterID Speaker, string Text)> _lines = new()
        {
            { BubbleContentID.Pass, (CharacterID.Player, "Let's leave it for now.") },
            { BubbleContentID.WakeUp_Sleepy_03, (CharacterID.Asami, "Mmh... it's too bright... let me sleep a bit more...") },
        };

        /// <summary>
        /// An ID missing from _lines makes the indexer throw KeyNotFoundException, and nothing is
        /// built.
        /// </summary>
        public InteractBubbleInfo GetInteractBubbleInfo(BubbleContentID id, bool isRight) =>
            new() { ContentID = id, Speaker = _lines[id].Speaker, Text = _lines[id].Text, Position = isRight ? InteractBubble.Position.RIGHT : InteractBubble.Position.LEFT };
    }
}
