namespace Obmelia.PlayScene
{
    // The game's state as the map reads it: the part of the day, and whose visit it is (the merchants' turn)
    public class IntegratedGameInfo
    {
        public enum RotationType { None, Crob }
        /// <summary>
        /// Five parts of the day. TimeState reads them from TimeManager's current TimeID.
        /// </summary>
        public enum TimeStateType { Morning, Noon, Evening, Night, LateNight }

        public static IntegratedGameInfo I { get; } = new();

        // No turn table of the merchants is in the code, so nothing gives Crob a turn (his map bubble stays hidden)
        public RotationType Rotation = RotationType.None;

        /// <summary>
        /// Morning is used without a TimeManager, and also for any TimeID not listed, unlike
        /// TimeType, which sends unlisted times to Night.
        /// </summary>
        public TimeStateType TimeState => TimeManager.Instance == null ? TimeStateType.Morning : TimeManager.Instance.CurrentTime switch
        {
            TimeID.Noon or TimeID.Afternoon or TimeID.Day => TimeStateType.Noon,
            TimeID.Evening => TimeStateType.Evening,
            TimeID.Night or TimeID.NIGHT or TimeID.NightTime => TimeStateType.Night,
            TimeID.LateNight or TimeID.BeforeSleep => TimeStateType.LateNight,
            _ => TimeStateType.Morning,
        };
    }
}
