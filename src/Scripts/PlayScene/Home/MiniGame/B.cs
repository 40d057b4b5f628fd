namespace Obmelia.PlayScene.Home.MiniGame
{
    // The home chores' shared state: the running clean-up event and the chance rolls of the room objects
    public static class B
    {
        public static GoEventID CurrentEventID = GoEventID.None;

        public static GoEventID GetCurrentEventID() => CurrentEventID;

        // True with the given chance (in percent)
        public static bool GetPercentage(int percentage) => UnityEngine.Random.Range(0, 100) < percentage;
    }
}
