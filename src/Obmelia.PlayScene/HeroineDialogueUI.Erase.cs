namespace Obmelia.PlayScene
{
    /// <summary>
    /// Does nothing while CommonUIManager.Instance is null.
    /// </summary>
    public static class HeroineDialogueExtensions
    {
        // After a heroine talk the heroine's half body leaves the screen (PlayManager may define its own)
        public static void EraseHeroine(this PlayManager manager) => CommonUIManager.Instance?.HideHalfBody();
    }
}
