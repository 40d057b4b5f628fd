namespace Obmelia.PlayScene.Mission
{
    // The panels missions ask UIManager.GetPanel for, by object name
    public static class GUI
    {
        public enum Panel { MainMenuPanel, SimpleU_Panel }
    }
}
