using System;

namespace Obmelia.PlayScene.Content.Fishing
{
    public enum HapticPatternType { Success, Fail }

    // Pad vibration on a hooked fish (a PC has no motor: the last pattern is kept)
    public class VibrationManager : Singleton<VibrationManager>
    {
        /// <summary>
        /// Null until the first pattern is recorded; each call overwrites the previous one.
        /// </summary>
        public HapticPatternType? LastPattern;

        public void ManualCoreHaptic(HapticPatternType pattern) => LastPattern = pattern;
    }

    // Numbered fishing signals (15: a fish bit, with whether it is hooked)
    public static class EventCenter
    {
        public static event Action<int, object> OnBroadcast;

        /// <summary>
        /// With no subscriber the broadcast does nothing.
        /// </summary>
        public static void Broadcast(int eventID, object arg) => OnBroadcast?.Invoke(eventID, arg);
    }

    // The clock the fish book dates its records with
    public class MinigameService
    {
        public static readonly MinigameService _instance = new();

        public DateTime Now() => DateTime.Now;
    }
}
