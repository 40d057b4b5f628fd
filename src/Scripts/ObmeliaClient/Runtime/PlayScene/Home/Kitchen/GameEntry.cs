namespace Obmelia.PlayScene.Home.Kitchen
{
    // The entry to the game's data the home objects ask about
    public static class GameEntry
    {
        public static readonly HomeCharacterData Data = new();
    }
}
