namespace Obmelia.PlayScene.Home
{
    // Keys of the values the home objects leave on the Observer bus
    public enum ObserverKey
    {
        CalledDialog, HomeFirstFloorEnteringDirection, MiniGameData,
    }
}
