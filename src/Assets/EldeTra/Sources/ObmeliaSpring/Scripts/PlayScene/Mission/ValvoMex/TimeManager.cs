using Obmelia;

namespace ValvoMex.PlayScene
{
    // The season and weather the treasure missions read. The play keeps no calendar (TimeDTO holds the day and the time of
    // day); the missions' season switches handle spring only (TreasureFirstEnterObmeliaShrine.cs:57, TreasureAfterMeetKitsune.cs:48,81),
    // so the season is spring; no weather is kept, so it does not rain
    public class TimeManager
    {
        public static readonly TimeManager instance = new();

        public TimeID curTimeID => TimeID.Spring;
        public TimeID CurTimeID => curTimeID;

        public WeatherID weather => WeatherID.Sunny;
    }
}
