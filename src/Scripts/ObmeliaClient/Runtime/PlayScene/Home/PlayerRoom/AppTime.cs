namespace Obmelia.PlayScene.Home.PlayerRoom
{
    // The player rooms' clock: the current time of day and the rooms' tween length
    public static class AppTime
    {
        public const float TweenTime = 0.5f;

        public static TimeID CurrentTimeID => TimeManager.GlobalCurrentTime;
    }
}
