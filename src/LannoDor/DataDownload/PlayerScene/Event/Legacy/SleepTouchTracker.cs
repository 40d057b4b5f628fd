using System;

namespace Obmelia.PlayScene.Event
{
    // Counts the touches on a sleeping heroine while a touch phase listens (T: one tracker per phase, each with its
    // own listeners): each touch makes her murmur a line, every third turns her over, the fifth ends the phase.
    public class SleepTouchTracker<T>
    {
        public const int SwapEvery = 3;
        public const int TermCount = 5;

        public static event Action AsamiSleepEvent_OnTouchTerm;
        public static event Action<string> AsamiSleepEvent_OnPlayDialogue;
        public static event Action AsamiSleepEvent_OnSwapAnimation;

        public static int Touches { get; private set; }

        public static bool IsListening => AsamiSleepEvent_OnTouchTerm != null;

        public static void Touch()
        {
            if (!IsListening) return;
            Touches++;
            AsamiSleepEvent_OnPlayDialogue?.Invoke($"Touch{Touches}");
            if (Touches % SwapEvery == 0) AsamiSleepEvent_OnSwapAnimation?.Invoke();
            if (Touches < TermCount) return;
            Touches = 0;
            AsamiSleepEvent_OnTouchTerm?.Invoke();
        }
    }
}
