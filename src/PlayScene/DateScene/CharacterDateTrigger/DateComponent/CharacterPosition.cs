namespace Obmelia.PlayScene
{
    // Stand positions of a character illustration in talks and dates.
    public enum CharacterPosition
    {
        Left,
        Center,
        Right,
        Center_Back,
    }
}
