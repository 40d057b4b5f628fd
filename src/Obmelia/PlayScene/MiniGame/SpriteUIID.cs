namespace Obmelia.PlayScene.MiniGame
{
    // The UI sprite sheets of the mini-games (folders under Resources/UI)
    public enum SpriteUIID
    {
        /// <summary>
        /// Members are numbered by order, so adding at the end keeps the existing values and
        /// inserting in the middle shifts every later one.
        /// </summary>
        MiniGame_SetPoolEnvironment, MiniGame_SortHotelRefrigerator, MiniGame_SortRefrigerator,
    }
}
