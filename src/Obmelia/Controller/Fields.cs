namespace Obmelia.Controller
{
    // Places along the hotel lobby the cutscenes walk the player to (x in world units)
    public static class Fields
    {
        /// <summary>
        /// Left to right these run -8 (wall), -3, 4 and 6 (lobby end).
        /// </summary>
        public const float findLeftWall_X = -8f;
        public const float LobbyEnd_X = 6f;
        // the beach: where the clear-drink stand and the landing stage are
        public const float ClearDrink_X = 4f;
        public const float createŨagari_X = -3f;
    }
}
