namespace Obmelia.GamePlay.Character
{
    // The player's own view of the play scene's managers
    public static class MySelf
    {
        public static CharacterUIManager CharacterUIManager => CharacterUIManager.Instance;
    }
}
