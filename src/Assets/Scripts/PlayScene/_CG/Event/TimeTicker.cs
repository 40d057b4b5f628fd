namespace Obmelia.GameSystem
{
    // The player's move ticker: a negative time holds the player still during an event
    public static class TimeTicker
    {
        public static float Time;

        public static bool isNotZero => Time != 0f;

        public static void SetTime(float time) => Time = time;
    }
}
