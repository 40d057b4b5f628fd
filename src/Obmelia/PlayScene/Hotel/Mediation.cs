namespace Obmelia.PlayScene.Hotel
{
    // Owners of the hotel's observers, so a sector can drop its own at once
    public static class Mediation
    {
        /// <summary>
        /// Each value names a sector that owns observers; a new sector needs a value here.
        /// </summary>
        public enum Hotel { Lobby, Pool, Room }
    }
}
