namespace Obmelia.GamePlay.Character
{
    // The face a character's portrait shows
    public enum EmotionID
    {
        Standard, StandardSmile,
    }
}
