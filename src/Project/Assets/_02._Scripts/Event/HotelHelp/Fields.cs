namespace Obmelia.Controller
{
    // Places along the hotel lobby the cutscenes walk the player to (x in world units)
    public static class Fields
    {
        public const float findLeftWall_X = -8f;
        public const float LobbyEnd_X = 6f;
    }
}
