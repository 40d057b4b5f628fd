namespace Obmelia.PlayScene.Event
{
    // Where the player is: the current spot
    public class StatusController
    {
        public static readonly StatusController Instance = new();

        /// <summary>
        /// Answers Home when no SpotManager exists.
        /// </summary>
        public SpotID RoomID => SpotManager.Instance != null ? SpotManager.Instance.CurrentSpot : SpotID.Home;
    }
}
