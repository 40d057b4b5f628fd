/*
 * An immutable talk answer: its text key and its changes to favour and vitality.
 */
namespace GPM.DialogueView
{
    public class DialogueChoice : IChoice
    {
        public string Text { get; }
        public int Favor { get; }
        public int Vitarity { get; }

        public DialogueChoice(string text, int favor, int vitarity)
        {
            Text = text;
            Favor = favor;
            Vitarity = vitarity;
        }
    }
}
