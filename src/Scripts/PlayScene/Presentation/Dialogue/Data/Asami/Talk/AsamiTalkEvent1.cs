/*
 * Talk event for Asami that only overrides data: the character ID, an empty narration and no end
 * dialogue.
 */
using System.Collections.Generic;
using Obmelia.PlayScene.Event;

namespace Obmelia.PlayScene.Presentation.Dialogue.Data.Asami.Talk
{
    public class AsamiTalkEvent1 : TalkEventBase
    {
        public override CharacterID CharacterID
        {
            get { return CharacterID.Asami; }
        }

        public override string Narration
        {
            get { return string.Empty; }
        }

        public override List<DialogueData> EndDialogueDatas
        {
            // Returns null rather than an empty list.
            get { return null; }
        }
    }
}
