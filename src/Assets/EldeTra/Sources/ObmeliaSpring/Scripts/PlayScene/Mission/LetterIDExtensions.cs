namespace Obmelia.PlayScene.Mission
{
    public static class LetterIDExtensions
    {
        // The key of the letter a character sends as a mission reward
        public static string LetterID(this CharacterID characterID) => $"Letter.{characterID}";
    }
}
