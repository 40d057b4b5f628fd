using Obmelia.PlayScene;

namespace Obmelia.Utilities
{
    // The time shown on the home's indicator: dawn (morning), day (noon, afternoon) or night (evening, night).
    public class TimeIndicator
    {
        public static TimeIndicator Instance { get; } = new();

        public TimeID CurrentTime => TimeManager.CurrentTimeID switch
        {
            TimeID.Morning => TimeID.Dawn,
            TimeID.Noon or TimeID.Afternoon => TimeID.Day,
            _ => TimeID.Night,
        };
    }
}
