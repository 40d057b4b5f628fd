namespace Obmelia.PlayScene
{
    // A talk event's line: the text, who says it and her half-body picture
    public partial class DialogueData
    {
        public DialogueData(string text, CharacterID characterID, string halfBodyName)
        {
            Talker = characterID == CharacterID.None ? null : characterID.ToString();
            HalfBodyName = halfBodyName;
            Text = text;
            CharacterID = characterID;
        }
    }
}
