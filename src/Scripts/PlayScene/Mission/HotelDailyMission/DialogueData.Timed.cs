namespace Obmelia.PlayScene
{
    // Lines of the mission talks: a half-body picture, the line, a stage note, and how long the line stays
    public partial class DialogueData
    {
        public string Note;

        public DialogueData(string halfBodyName, string text, string note, float displayTime)
        {
            HalfBodyName = halfBodyName;
            Text = text;
            Note = note;
            this.displayTime = displayTime;
        }

        public DialogueData(SpriteID spriteID, string text, string note, float displayTime) : this(spriteID.ToString(), text, note, displayTime) { }

        public DialogueData(SpriteID spriteID, string text, float displayTime) : this(spriteID.ToString(), text, null, displayTime) { }
    }
}
