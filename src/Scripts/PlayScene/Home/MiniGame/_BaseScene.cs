namespace Obmelia.PlayScene.Home.MiniGame
{
    // The play scene's managers as the room objects reach them
    public static class _BaseScene
    {
        public static MiniGameManager miniGameManager => MiniGameManager.Instance;
    }
}
