namespace Obmelia.PlayScene
{
    // The game's state as the map reads it: the part of the day, and whose visit it is (the merchants take turns by day)
    public class IntegratedGameInfo
    {
        public enum RotationType { None, Crob }
        public enum TimeStateType { Morning, Noon, Evening, Night, LateNight }

        public static IntegratedGameInfo I { get; } = new();

        public RotationType Rotation => TimeManager.Instance != null && TimeManager.Instance.CurrentDay % 2 == 1 ? RotationType.Crob : RotationType.None;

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
