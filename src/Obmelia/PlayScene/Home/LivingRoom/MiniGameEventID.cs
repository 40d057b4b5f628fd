namespace Obmelia.PlayScene.Home.LivingRoom
{
    // Clear events of the home mini-games, named "<MiniGameID>Cleared".
    public enum MiniGameEventID
    {
        /// <summary>
        /// OnCleared finds these by name, so a renamed member no longer matches its mini-game.
        /// </summary>
        AsamiRoomGalaxyStarCleared, AsamiRoomSpaceShipCleared, LivingRoomDirtyFloorCleared, LivingRoomFanCleared,
    }
}
