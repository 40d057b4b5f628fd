namespace Obmelia.PlayScene.Home
{
    // The home rooms' clock: the time of day, and whether people are about (daytime).
    public static class TimeUtility
    {
        public static TimeID CurrentTime => TimeManager.CurrentTimeID;

        public static bool IsPeople => CurrentTime is TimeID.Noon or TimeID.Afternoon or TimeID.Evening;
    }
}
