namespace Obmelia.PlayScene.Home.MiniGame
{
    // The home's clean-up events: while one runs, the objects of its room are not interactable
    public enum GoEventID
    {
        None, BathRoomClean, KitchenClean,
    }
}
