/*
 * These nested holder classes are read-through views: each property or method asks TimeManager,
 * BGMManager or SpotManager at the moment it is called, so nothing is cached and results follow
 * the managers' current state. The nested objects are built once with the singleton and reached
 * through ObmeliaStateMachine and EntrustCore.
 */
using System.Linq;

namespace Obmelia.PlayScene
{
    // The play scene's running state as the spots and time-of-day visuals read it:
    // the current time (from TimeManager), the background music (BGMManager) and the current spot (SpotManager).
    public class TridentIns : Singleton<TridentIns>
    {
        public class TimeData
        {
            public TimeID Time;
            public int Day;
        }

        public class TimeFormat
        {
            // Key of a time of day in the spot data tables.
            public string GetPlaytimeString(TimeID time) => time.ToString();
        }

        public class TimeStateMachine
        {
            public TimeFormat Other { get; } = new();

            /// <summary>
            /// With no TimeManager a fresh default TimeData comes back, so Time is the enum's zero
            /// value and Day is 0.
            /// </summary>
            public TimeData GetCurrentData() => TimeManager.Instance != null
                ? new TimeData { Time = TimeManager.Instance.CurrentTime, Day = TimeManager.Instance.CurrentDay }
                : new TimeData();
        }

        public class SoundStateMachine
        {
            public void StopBGM()
            {
                if (BGMManager.Instance.Source.isPlaying) BGMManager.Instance.Source.Stop();
            }

            public void ChangePitch(float pitch) => BGMManager.Instance.Source.pitch = pitch;
        }

        public class StateMachine
        {
            public TimeStateMachine TimeState { get; } = new();
            public SoundStateMachine SoundState { get; } = new();
        }

        public class SpotCore
        {
            /// <summary>
            /// This is null when the manager, its spot table or an entry for the manager's
            /// CurrentSpot is absent.
            /// </summary>
            public Spot CurrentSpot => SpotManager.Instance != null && SpotManager.Instance._spots != null
                && SpotManager.Instance._spots.TryGetValue(SpotManager.Instance.CurrentSpot, out var spot) ? spot : null;

            public bool SpotFromName(string spotName, out Spot spot)
            {
                // This is a linear scan that matches the enum name exactly and case-sensitively,
                // and the first match wins; a missing manager or table gives null, so the method
                // returns false.
                spot = SpotManager.Instance?._spots?.Values.FirstOrDefault(s => s != null && s.SpotID.ToString() == spotName);
                return spot != null;
            }
        }

        public StateMachine ObmeliaStateMachine { get; } = new();
        public SpotCore EntrustCore { get; } = new();
    }
}
