namespace Obmelia.PlayScene.Mission
{
    /// <summary>
    /// Static holder for the mission code's shared enums.
    /// </summary>
    public static class CommonData
    {
        // Who pays and who receives in a cost change
        public enum OwnerID { Player, Shop }
    }
}
