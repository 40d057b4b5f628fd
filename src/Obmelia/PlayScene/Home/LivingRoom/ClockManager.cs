namespace Obmelia.PlayScene.Home.LivingRoom
{
    // The home rooms' view of the clock (the play's TimeManager): the time of day, and whether it falls in a named span.
    public class ClockManager
    {
        static readonly ClockManager _instance = new();

        public static ClockManager GetInstance() => _instance;

        public TimeID CurrentTime => TimeManager.CurrentTimeID;

        /// <summary>
        /// Span names map onto the times of day. Every other ID must match the current time
        /// exactly.
        /// </summary>
        public bool IsTimeIn(TimeID time) => time switch
        {
            TimeID.NIGHT or TimeID.NightTime or TimeID.LateNight => CurrentTime is TimeID.Night,
            TimeID.Day => CurrentTime is TimeID.Noon or TimeID.Afternoon,
            TimeID.Dawn => CurrentTime is TimeID.Morning,
            _ => CurrentTime == time,
        };
    }
}
