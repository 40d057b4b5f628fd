/*
 * Defines Takane's talk event: no narration and one closing dialogue entry with empty text fields,
 * while TalkEventBase handles all playback.
 */
using System.Collections.Generic;
using UnityEngine;
using Dordezo;


namespace Obmelia.PlayScene.Event

{

    /// <summary>

    /// イベント


    /// </summary>

    public class TakaneTalkEvent1 : TalkEventBase
    {

        public override CharacterID CharacterID => CharacterID.Takane;
        public override string Narration => string.Empty;
        public override List<DialogueData> EndDialogueDatas => new List<DialogueData>
        {
            new DialogueData("",CharacterID.Takane,"")

        };

    }

}
