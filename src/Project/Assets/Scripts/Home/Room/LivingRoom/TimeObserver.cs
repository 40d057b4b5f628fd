namespace Obmelia.PlayScene.Home.LivingRoom
{
    // Channels of the clock: a time change (new, old) and the time running up (duration).
    public static class TimeObserver
    {
        public const string ChangeTimeMessageName = "ChangeTime", TimeUpMessageName = "TimeUp";
    }
}
