using Obmelia;

namespace ValvoMex.PlayScene
{
    // The calendar of the play: 28-day seasons from spring on, and a rainy day every fifth day
    public class TimeManager
    {
        public const int SeasonDays = 28;
        static readonly TimeID[] Seasons = { TimeID.Spring, TimeID.SummerTime, TimeID.AutumnTime, TimeID.Winter };

        public static readonly TimeManager instance = new();

        public static int Day => global::Obmelia.PlayScene.TimeManager.Instance != null ? global::Obmelia.PlayScene.TimeManager.Instance.CurrentDay : 1;

        public TimeID curTimeID => Seasons[(System.Math.Max(Day, 1) - 1) / SeasonDays % Seasons.Length];
        public TimeID CurTimeID => curTimeID;

        public WeatherID weather => Day % 5 == 0 ? WeatherID.Rain : WeatherID.Sunny;
    }
}
