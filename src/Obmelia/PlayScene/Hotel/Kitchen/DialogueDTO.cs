namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // A talk of several lines (dialogue IDs, their texts in the localize data): each call gives the next line, then starts over
    public class DialogueDTO
    {
        public readonly DialogueID TalkerID;
        public readonly DialogueID[] LineIDs;
        public int _index;

        public DialogueDTO(DialogueID talkerID, DialogueID[] lineIDs)
        {
            TalkerID = talkerID;
            LineIDs = lineIDs;
        }

        public DialogueData GetNextDialogueData()
        {
            var lineID = LineIDs[_index++ % LineIDs.Length];
            // A None talker gives an empty name and skips the localize lookup.
            var talker = TalkerID == DialogueID.None ? string.Empty : LocalizeManager.LocalizeText(TalkerID.ToString());
            return new DialogueData(talker, LocalizeManager.LocalizeText(lineID.ToString()));
        }
    }
}
