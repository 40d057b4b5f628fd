/*
 * Talk event for Mio that only overrides data: the character ID, an empty narration and no end
 * dialogue.
 */
using System.Collections.Generic;
using Obmelia.PlayScene.Event;

namespace Obmelia.PlayScene.Presentation.Dialogue.Data.Mio.Talk
{
    public class MioTalkEvent1 : TalkEventBase
    {
        public override CharacterID CharacterID
        {
            get { return CharacterID.Mio; }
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
