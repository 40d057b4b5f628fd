namespace GPM.DialogueView
{
    // An answer of a talk: how much it changes the heroine's favour and the player's vitality
    public interface IChoice
    {
        string Text { get; }
        int Favor { get; }
        int Vitarity { get; }
    }
}
