namespace Obmelia.PlayScene.Home.PlayerRoom
{
    // The player rooms' clock: the current time of day, what each time gives, and the rooms' tween length
    public static class AppTime
    {
        public const float TweenTime = 0.5f;

        public static TimeID CurrentTimeID => TimeManager.GlobalCurrentTime;

        public class TimeData
        {
            // share of a nap's vitality restored at this time (NormalPlayerBed.IncreaseVitalityByNap); no time's is set lower
            public float VitalityRecoveryRate = 1f;
        }

        public static TimeData GetTimeData(TimeID timeID) => new();
    }
}
